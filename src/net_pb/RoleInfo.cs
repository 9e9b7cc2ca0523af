/*
 * Defines protobuf-net message contracts for a player role and related records: the role snapshot,
 * typed key/value entries and a list of them, a set of power figures, a timed queue entry, a
 * two-integer point, a point tagged with a country id, and an item stack. PBRoleInfo and
 * PBCountryPoint embed PBPoint, PBRoleInfo, PBQueueTimeInfo and PBItem embed other contract types,
 * and PBRoleDatas wraps a repeated list of PBRoleData, so serializing one object writes its nested
 * objects as length-delimited submessages. Each class is a plain holder of backing fields with
 * pass-through properties, and nothing validates or derives one value from another. Every class
 * implements IExtensible, so fields with unknown tags are kept and written back out instead of
 * being dropped.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    /// <summary>
    /// The contract Name is the message name protobuf-net gives this type in schema output. On the
    /// wire, only tag numbers identify fields, so the numbers below must stay stable for any peer
    /// that reads or writes these messages. [Serializable] separately allows .NET runtime
    /// serialization of the backing fields, apart from the protobuf path.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"PBRoleInfo")]
    public class PBRoleInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net uses this parameterless constructor to create an instance before filling in
        /// its fields. Every field starts at its type default, or at the empty string for strings.
        /// </summary>
        public PBRoleInfo() { }

        /// <summary>
        /// Optional int64 written as a plain varint. Because of the DefaultValue of 0, a value of 0
        /// is not written at all, so a reader cannot tell an explicit 0 from an absent field.
        /// Example: role_id 300 is written as key byte 0x08 (tag 1, wire type 0) followed by varint
        /// bytes 0xAC 0x02.
        /// </summary>
        private long _role_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long role_id
        {
            // This getter and setter, like every accessor below, only pass the value through:
            // there is no range check, no clamping and no change notification.
            get { return _role_id; }
            set { _role_id = value; }
        }
        /// <summary>
        /// Strings start as string.Empty rather than null, so a message without tag 2 still reads
        /// back as "". Because of DefaultValue(""), an empty string is not written. Strings are
        /// encoded as UTF-8 bytes behind a length prefix (wire type 2).
        /// </summary>
        private string _city_name = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"city_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string city_name
        {
            get { return _city_name; }
            set { _city_name = value; }
        }
        /// <summary>
        /// With TwosComplement, a negative int32 is sign-extended to 64 bits before varint
        /// encoding, so a level of -1 takes ten bytes. Values from 0 to 127 take one byte.
        /// </summary>
        private int _level;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private long _experience;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"experience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long experience
        {
            get { return _experience; }
            set { _experience = value; }
        }
        /// <summary>
        /// Same string rules as city_name: it starts as "", is omitted when empty, and any content
        /// is stored unchanged.
        /// </summary>
        private string _avatar = string.Empty;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }
        /// <summary>
        /// createTime, loginTime, logoutTime and deleteTime are plain 32-bit ints with default 0.
        /// Nothing here converts or compares them, so an unset time and a time of 0 look the same
        /// to a reader.
        /// </summary>
        private int _createTime;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"createTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int createTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }
        private int _loginTime;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"loginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int loginTime
        {
            get { return _loginTime; }
            set { _loginTime = value; }
        }
        private int _logoutTime;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"logoutTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int logoutTime
        {
            get { return _logoutTime; }
            set { _logoutTime = value; }
        }
        private int _deleteTime;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"deleteTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int deleteTime
        {
            get { return _deleteTime; }
            set { _deleteTime = value; }
        }
        /// <summary>
        /// gold, uranium, electric and oil (tags 10–13) are int64 varints. Large balances up to
        /// 9,223,372,036,854,775,807 fit, but each extra 7 bits of magnitude adds a byte on the
        /// wire.
        /// </summary>
        private long _gold;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long gold
        {
            get { return _gold; }
            set { _gold = value; }
        }
        private long _uranium;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"uranium", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long uranium
        {
            get { return _uranium; }
            set { _uranium = value; }
        }
        private long _electric;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"electric", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long electric
        {
            get { return _electric; }
            set { _electric = value; }
        }
        private long _oil;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"oil", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long oil
        {
            get { return _oil; }
            set { _oil = value; }
        }
        private int _skill_point;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"skill_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int skill_point
        {
            get { return _skill_point; }
            set { _skill_point = value; }
        }
        private int _vip_level;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"vip_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vip_level
        {
            get { return _vip_level; }
            set { _vip_level = value; }
        }
        /// <summary>
        /// From tag 16 on, each field key needs two varint bytes because tag &lt;&lt; 3 | wire type
        /// exceeds 127. For vip_point the key is 16 &lt;&lt; 3 | 0 = 128, written as 0x80 0x01.
        /// </summary>
        private int _vip_point;
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"vip_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vip_point
        {
            get { return _vip_point; }
            set { _vip_point = value; }
        }
        /// <summary>
        /// An int like the other time-named members. Nothing here checks it against vip_level or
        /// vip_point.
        /// </summary>
        private int _vip_expire_time;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"vip_expire_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vip_expire_time
        {
            get { return _vip_expire_time; }
            set { _vip_expire_time = value; }
        }
        private long _loyalty;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"loyalty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long loyalty
        {
            get { return _loyalty; }
            set { _loyalty = value; }
        }
        /// <summary>
        /// A nested message. When not null, PBPoint is written as a length-delimited submessage
        /// under key (19 &lt;&lt; 3) | 2 = 154, which is the two bytes 0x9A 0x01. When null, it is
        /// skipped. If tag 19 is missing on read, point stays null, so callers must check it before
        /// reading x or y.
        /// </summary>
        private PBPoint _point;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }
        /// <summary>
        /// Stored as received. Nothing here increments it or caps it.
        /// </summary>
        private int _change_name_count;
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"change_name_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int change_name_count
        {
            get { return _change_name_count; }
            set { _change_name_count = value; }
        }
        private int _kills;
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"kills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int kills
        {
            get { return _kills; }
            set { _kills = value; }
        }
        private long _chip;
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"chip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long chip
        {
            get { return _chip; }
            set { _chip = value; }
        }
        /// <summary>
        /// A long, while total_charge (tag 37) is a double. The two are separate members, and
        /// nothing keeps them in step.
        /// </summary>
        private long _total_charge_gold;
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"total_charge_gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long total_charge_gold
        {
            get { return _total_charge_gold; }
            set { _total_charge_gold = value; }
        }
        private int _title;
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int title
        {
            get { return _title; }
            set { _title = value; }
        }
        private int _energy;
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name = @"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int energy
        {
            get { return _energy; }
            set { _energy = value; }
        }
        private int _serverId;
        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name = @"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int serverId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }
        /// <summary>
        /// Another nested contract type, handled like point: optional, null by default, and not
        /// written when null.
        /// </summary>
        private PBHavePlaneInfo _planeInfo;
        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name = @"planeInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PBHavePlaneInfo planeInfo
        {
            get { return _planeInfo; }
            set { _planeInfo = value; }
        }
        private int _last_cv_level;
        [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name = @"last_cv_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int last_cv_level
        {
            get { return _last_cv_level; }
            set { _last_cv_level = value; }
        }
        private int _shipcure_outtime;
        [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name = @"shipcure_outtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int shipcure_outtime
        {
            get { return _shipcure_outtime; }
            set { _shipcure_outtime = value; }
        }
        private int _buy_time;
        [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name = @"buy_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buy_time
        {
            get { return _buy_time; }
            set { _buy_time = value; }
        }
        private int _up_time;
        [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name = @"up_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int up_time
        {
            get { return _up_time; }
            set { _up_time = value; }
        }
        private int _next_talking_time;
        [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name = @"next_talking_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int next_talking_time
        {
            get { return _next_talking_time; }
            set { _next_talking_time = value; }
        }
        /// <summary>
        /// pve_tower_cur_energy and pve_tower_max_energy are independent members. Nothing clamps
        /// the current value to the maximum, and nothing rejects a negative value.
        /// </summary>
        private int _pve_tower_cur_energy;
        [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name = @"pve_tower_cur_energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int pve_tower_cur_energy
        {
            get { return _pve_tower_cur_energy; }
            set { _pve_tower_cur_energy = value; }
        }
        private int _pve_tower_max_energy;
        [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name = @"pve_tower_max_energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int pve_tower_max_energy
        {
            get { return _pve_tower_max_energy; }
            set { _pve_tower_max_energy = value; }
        }
        private int _pve_tower_last_refresh_time;
        [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name = @"pve_tower_last_refresh_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int pve_tower_last_refresh_time
        {
            get { return _pve_tower_last_refresh_time; }
            set { _pve_tower_last_refresh_time = value; }
        }
        private int _alliance_science_traffic_end;
        [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name = @"alliance_science_traffic_end", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int alliance_science_traffic_end
        {
            get { return _alliance_science_traffic_end; }
            set { _alliance_science_traffic_end = value; }
        }
        /// <summary>
        /// The only floating-point member in these classes.
        /// </summary>
        private double _total_charge;
        [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name = @"total_charge", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(double))]
        public double total_charge
        {
            get { return _total_charge; }
            set { _total_charge = value; }
        }
        private int _zone;
        [global::ProtoBuf.ProtoMember(38, IsRequired = false, Name = @"zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int zone
        {
            get { return _zone; }
            set { _zone = value; }
        }
        /// <summary>
        /// countryFlag and avatarCustom (tags 39 and 40) follow the same string rules as city_name:
        /// they start as "" and are omitted when empty.
        /// </summary>
        private string _countryFlag = string.Empty;
        [global::ProtoBuf.ProtoMember(39, IsRequired = false, Name = @"countryFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string countryFlag
        {
            get { return _countryFlag; }
            set { _countryFlag = value; }
        }
        private string _avatarCustom = string.Empty;
        [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name = @"avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string avatarCustom
        {
            get { return _avatarCustom; }
            set { _avatarCustom = value; }
        }
        /// <summary>
        /// avatarCustomCD, criticizeLaterCD (tag 43) and cityDefenceIncrCD (tag 44) are plain ints
        /// with default 0. No code here counts them down or compares them with anything.
        /// </summary>
        private int _avatarCustomCD;
        [global::ProtoBuf.ProtoMember(41, IsRequired = false, Name = @"avatarCustomCD", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int avatarCustomCD
        {
            get { return _avatarCustomCD; }
            set { _avatarCustomCD = value; }
        }
        private int _criticize;
        [global::ProtoBuf.ProtoMember(42, IsRequired = false, Name = @"criticize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int criticize
        {
            get { return _criticize; }
            set { _criticize = value; }
        }
        private int _criticizeLaterCD;
        [global::ProtoBuf.ProtoMember(43, IsRequired = false, Name = @"criticizeLaterCD", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int criticizeLaterCD
        {
            get { return _criticizeLaterCD; }
            set { _criticizeLaterCD = value; }
        }
        private int _cityDefenceIncrCD;
        [global::ProtoBuf.ProtoMember(44, IsRequired = false, Name = @"cityDefenceIncrCD", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cityDefenceIncrCD
        {
            get { return _cityDefenceIncrCD; }
            set { _cityDefenceIncrCD = value; }
        }
        /// <summary>
        /// goldExtra, oilExtra, electricExtra and uraniumExtra are stored apart from gold, oil,
        /// electric and uranium (tags 10–13). No code here combines the two sets, so any total must
        /// be worked out by whoever reads them.
        /// </summary>
        private long _goldExtra;
        [global::ProtoBuf.ProtoMember(45, IsRequired = false, Name = @"goldExtra", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long goldExtra
        {
            get { return _goldExtra; }
            set { _goldExtra = value; }
        }
        private long _oilExtra;
        [global::ProtoBuf.ProtoMember(46, IsRequired = false, Name = @"oilExtra", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long oilExtra
        {
            get { return _oilExtra; }
            set { _oilExtra = value; }
        }
        private long _electricExtra;
        [global::ProtoBuf.ProtoMember(47, IsRequired = false, Name = @"electricExtra", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long electricExtra
        {
            get { return _electricExtra; }
            set { _electricExtra = value; }
        }
        private long _uraniumExtra;
        [global::ProtoBuf.ProtoMember(48, IsRequired = false, Name = @"uraniumExtra", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long uraniumExtra
        {
            get { return _uraniumExtra; }
            set { _uraniumExtra = value; }
        }
        /// <summary>
        /// The ProtoMember Name matches this capitalised property name exactly. Renaming the
        /// property does not change the wire format, since only tag 49 is encoded, but it does
        /// change the name shown in schema output.
        /// </summary>
        private int _AllianceDonateLeftTimes;
        [global::ProtoBuf.ProtoMember(49, IsRequired = false, Name = @"AllianceDonateLeftTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int AllianceDonateLeftTimes
        {
            get { return _AllianceDonateLeftTimes; }
            set { _AllianceDonateLeftTimes = value; }
        }
        private int _achieveTitle;
        [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name = @"achieveTitle", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int achieveTitle
        {
            get { return _achieveTitle; }
            set { _achieveTitle = value; }
        }
        /// <summary>
        /// Holds fields read with tags this class does not declare. protobuf-net stores them here
        /// and writes them back on serialize, so fields from a peer with a larger contract survive
        /// a round trip. The explicit interface method creates the store only when createIfMissing
        /// is true; otherwise it returns whatever is already held, which may be null.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Both members use IsRequired = true and have no DefaultValue, so both are always written even
    /// when zero. An entry of type 0 and data 0 still costs four bytes: key 0x08, value 0x00, key
    /// 0x10, value 0x00.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"PBRoleData")]
    public class PBRoleData : global::ProtoBuf.IExtensible
    {
        public PBRoleData() {}
        
        private int _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// data is an int64, while type is an int32. A negative value in either takes ten bytes
        /// under TwosComplement.
        /// </summary>
        private long _data;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long data
        {
            get { return _data; }
            set { _data = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Wraps a repeated field of PBRoleData under tag 1. Each entry is its own length-delimited
    /// submessage, because message fields cannot be packed. An empty list writes nothing and reads
    /// back as an empty list. There is no explicit constructor, so the compiler's parameterless one
    /// serves protobuf-net.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"PBRoleDatas")]
    public class PBRoleDatas : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The list is created inline and is readonly, and the property has no setter, so
        /// protobuf-net fills it by adding to this same instance. Deserializing into an existing
        /// object appends to the entries already there instead of replacing them. Entries with the
        /// same type are kept as separate items, and the list is never null.
        /// </summary>
        private readonly System.Collections.Generic.List<PBRoleData> _roleDate = new System.Collections.Generic.List<PBRoleData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"roleDate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<PBRoleData> roleDate
        {
            get { return _roleDate; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Seven required int32 members, each written even when zero, so an all-zero message still
    /// costs fourteen bytes.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"PBPlayerPower")]
    public class PBPlayerPower : global::ProtoBuf.IExtensible
    {
        public PBPlayerPower() {}
        
        /// <summary>
        /// total_power is an independent field. No code here adds the other six into it or checks
        /// that it matches their sum, so whoever sets these values decides whether they agree.
        /// </summary>
        private int _total_power;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"total_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int total_power
        {
            get { return _total_power; }
            set { _total_power = value; }
        }
  
        private int _troop_power;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"troop_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int troop_power
        {
            get { return _troop_power; }
            set { _troop_power = value; }
        }
  
        private int _trap_power;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"trap_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int trap_power
        {
            get { return _trap_power; }
            set { _trap_power = value; }
        }
  
        private int _building_power;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"building_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int building_power
        {
            get { return _building_power; }
            set { _building_power = value; }
        }
  
        private int _quests_power;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"quests_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int quests_power
        {
            get { return _quests_power; }
            set { _quests_power = value; }
        }
  
        private int _research_power;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"research_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int research_power
        {
            get { return _research_power; }
            set { _research_power = value; }
        }
  
        private int _level_up_power;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"level_up_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level_up_power
        {
            get { return _level_up_power; }
            set { _level_up_power = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"PBQueueTimeInfo")]
    public class PBQueueTimeInfo : global::ProtoBuf.IExtensible
    {
        public PBQueueTimeInfo() {}
        
        /// <summary>
        /// All members of PBQueueTimeInfo are optional. At their defaults (0, "", or null) they are
        /// not written, and on read they come back as those same defaults. A reader therefore
        /// cannot tell an unset field from a zero or an empty string.
        /// </summary>
        private int _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        
        private int _subType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int subType
        {
            get { return _subType; }
            set { _subType = value; }
        }
        
        /// <summary>
        /// index is stored as given. Nothing checks it against type or subType, and nothing keeps
        /// it unique.
        /// </summary>
        private int _index;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// An int rather than a bool. Any value passes through unchanged, and nothing limits it to
        /// 0 or 1.
        /// </summary>
        private int _is_helped;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"is_helped", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int is_helped
        {
            get { return _is_helped; }
            set { _is_helped = value; }
        }
        
        /// <summary>
        /// info and extend (tag 8) are free-form strings stored verbatim. Neither is parsed here.
        /// </summary>
        private string _info = string.Empty;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string info
        {
            get { return _info; }
            set { _info = value; }
        }
        
        private int _beginTime;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"beginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int beginTime
        {
            get { return _beginTime; }
            set { _beginTime = value; }
        }
        /// <summary>
        /// Nothing checks that endTime is at or after beginTime, or how finalTime (tag 11) relates
        /// to either one. All three are kept exactly as sent.
        /// </summary>
        private int _endTime;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        
        private string _extend = string.Empty;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"extend", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string extend
        {
            get { return _extend; }
            set { _extend = value; }
        }

        /// <summary>
        /// The only 64-bit member in this class; every other time-named member here is an int32.
        /// </summary>
        private long _clientTime;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"clientTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long clientTime
        {
            get { return _clientTime; }
            set { _clientTime = value; }
        }

        /// <summary>
        /// A nested message that stays null unless it is set or read from the wire. It is not
        /// written when null, so check for null before using it.
        /// </summary>
        private PBStrings _args;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"args", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PBStrings args
        {
            get { return _args; }
            set { _args = value; }
        }

        private int _finalTime;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"finalTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int finalTime
        {
            get { return _finalTime; }
            set { _finalTime = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Both coordinates are required, so they are always written, even for the point (0,0). That
    /// point costs four bytes inside its parent's length-delimited wrapper, and each negative
    /// coordinate takes ten bytes under TwosComplement.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"PBPoint")]
    public class PBPoint : global::ProtoBuf.IExtensible
    {
        public PBPoint() {}
        
        private int _x;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int x
        {
            get { return _x; }
            set { _x = value; }
        }

        private int _y;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int y
        {
            get { return _y; }
            set { _y = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
   
    /// <summary>
    /// Pairs a required country id with a required nested point.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"PBCountryPoint")]
    public class PBCountryPoint : global::ProtoBuf.IExtensible
    {
        public PBCountryPoint() {}
        
        private int _countryId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"countryId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int countryId
        {
            get { return _countryId; }
            set { _countryId = value; }
        }
  
        /// <summary>
        /// There is no initialiser or DefaultValue here, so the property stays null until it is
        /// assigned or read from the wire. Nothing in this class creates a PBPoint for it.
        /// </summary>
        private PBPoint _point;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
 
    /// <summary>
    /// item_id and num are required and always written. destroy_time, plane, is_new and equip are
    /// optional and are not written at their defaults (0, null, false, null).
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"PBItem")]
    public class PBItem : global::ProtoBuf.IExtensible
    {
        public PBItem() {}
        
        private int _item_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
  
        /// <summary>
        /// num is an int32 with no check. Zero or negative counts are accepted and written as is.
        /// </summary>
        private int _num;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }
  
        /// <summary>
        /// Defaults to 0 and is then not written, so a reader sees the same 0 whether the field was
        /// sent as zero or left out.
        /// </summary>
        private int _destroy_time;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"destroy_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int destroy_time
        {
            get { return _destroy_time; }
            set { _destroy_time = value; }
        }
  
        /// <summary>
        /// An optional nested message that is null unless set or read. It is skipped when null.
        /// </summary>
        private PBPlaneInfo _plane;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"plane", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PBPlaneInfo plane
        {
            get { return _plane; }
            set { _plane = value; }
        }
  
        /// <summary>
        /// A bool is written as a varint 0 or 1 under key 0x28 (tag 5, wire type 0). false is the
        /// default and is not written.
        /// </summary>
        private bool _is_new;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"is_new", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_new
        {
            get { return _is_new; }
            set { _is_new = value; }
        }
        /// <summary>
        /// The explicit = null only restates the field's default. Like plane, equip is skipped when
        /// null, so a reader gets null unless the sender set it.
        /// </summary>
        private PBEquipInfo _equip = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"equip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PBEquipInfo equip
        {
            get { return _equip; }
            set { _equip = value; }
        }
        /// <summary>
        /// The same unknown-field store as in the other classes: it is created only when
        /// createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
