/*
 * Protobuf-net message with three repeated lists (PBRoleData, PBDataCount, PBIntKeyValue),
 * required scalars such as vip_level, loyalty, kills, power and countryId, required name and
 * avatar strings, and optional strings, title and point. Field numbers run from 1 through 18 with
 * no gaps. The wire uses only these numbers, so renaming a property leaves the encoding unchanged,
 * but renumbering breaks peers. Required members are always written, while optional members are
 * skipped while equal to their DefaultValue. The extension object keeps unknown fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2COtherAttbrInfo")]
    public class S2COtherAttbrInfo : global::ProtoBuf.IExtensible
    {

        public S2COtherAttbrInfo() {}

        /// <summary>
        /// Field 1, repeated PBRoleData. It is get-only, so deserialization appends to this list,
        /// and merging into a used instance adds to the existing entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<net_pb.PBRoleData> _role_datas = new global::System.Collections.Generic.List<net_pb.PBRoleData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"role_datas", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_pb.PBRoleData> role_datas
        {
            get { return _role_datas; }
        }
      
        /// <summary>
        /// Repeated PBDataCount entries in field 2, separate from the single required power value
        /// in field 11.
        /// </summary>
        private readonly global::System.Collections.Generic.List<net_pb.PBDataCount> _powers = new global::System.Collections.Generic.List<net_pb.PBDataCount>();
        [global::ProtoBuf.ProtoMember(2, Name=@"powers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_pb.PBDataCount> powers
        {
            get { return _powers; }
        }
      
        private int _vip_level;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"vip_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vip_level
        {
            get { return _vip_level; }
            set { _vip_level = value; }
        }

        /// <summary>
        /// Declared long, while power and kills are int. Varint size grows with magnitude: 5000000
        /// takes four bytes.
        /// </summary>
        private long _loyalty;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"loyalty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long loyalty
        {
            get { return _loyalty; }
            set { _loyalty = value; }
        }

        /// <summary>
        /// No initializer, so name and avatar are null on a new instance. allianceName,
        /// allianceTag, server_name, countryFlag and avatarCustom start as string.Empty.
        /// </summary>
        private string _name;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Required, so allianceInd is sent even when 0. The allianceName and allianceTag that
        /// follow are optional and omitted while empty.
        /// </summary>
        private long _allianceInd;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"allianceInd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long allianceInd
        {
            get { return _allianceInd; }
            set { _allianceInd = value; }
        }

        /// <summary>
        /// Empty is both the initializer and the DefaultValue, so an empty allianceName is never
        /// written and reads back empty.
        /// </summary>
        private string _allianceName = string.Empty;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }

        private string _allianceTag = string.Empty;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceTag
        {
            get { return _allianceTag; }
            set { _allianceTag = value; }
        }

        private int _kills;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"kills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int kills
        {
            get { return _kills; }
            set { _kills = value; }
        }

        private string _avatar;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }

        /// <summary>
        /// Field 11, an int. As a TwosComplement varint, a negative power costs ten bytes, while
        /// 1000 costs two.
        /// </summary>
        private int _power;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }

        private int _countryId;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"countryId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int countryId
        {
            get { return _countryId; }
            set { _countryId = value; }
        }

        private string _server_name = string.Empty;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"server_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string server_name
        {
            get { return _server_name; }
            set { _server_name = value; }
        }

        /// <summary>
        /// Optional, so title 0 is not sent, and a missing field leaves the initializer 0 in place.
        /// </summary>
        private int _title = default(int);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Repeated PBIntKeyValue entries in field 15, the same element type as
        /// S2CHeroInfo.equipPanel. The list is filled in place.
        /// </summary>
        private readonly global::System.Collections.Generic.List<net_pb.PBIntKeyValue> _rankings = new global::System.Collections.Generic.List<net_pb.PBIntKeyValue>();
        [global::ProtoBuf.ProtoMember(15, Name=@"rankings", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_pb.PBIntKeyValue> rankings
        {
            get { return _rankings; }
        }
      
        /// <summary>
        /// Optional nested PBPoint that starts at default(PBPoint), which is also its DefaultValue,
        /// so an unset point is left off the wire.
        /// </summary>
        private PBPoint _point = default(PBPoint);
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(PBPoint))]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }

        private string _countryFlag = string.Empty;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"countryFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string countryFlag
        {
            get { return _countryFlag; }
            set { _countryFlag = value; }
        }
        
        /// <summary>
        /// Highest field number, 18. A new member must take a number outside 1 to 18 to stay
        /// readable by existing peers.
        /// </summary>
        private string _avatarCustom = string.Empty;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string avatarCustom
        {
            get { return _avatarCustom; }
            set { _avatarCustom = value; }
        }

        /// <summary>
        /// Holds fields whose numbers are not declared above, so extra data from a peer survives a
        /// decode and re-encode.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
