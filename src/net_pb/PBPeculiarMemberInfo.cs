/*
 * Declares protobuf-net message contracts in the net_pb namespace: a member record with genius and
 * building data, an alliance boss damage ranker, a boss kill-time ranking response, and the
 * generic ranker it embeds. Each wire field is a private backing field behind a property tagged
 * with its field number, wire name and encoding. The plain public fields and the Set methods hold
 * client-side values; they carry no ProtoMember attribute, so the serializer never writes or reads
 * them. Each class also keeps an extension object, so fields with unknown numbers survive a decode
 * followed by a re-encode.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace net_pb
{
    [global::ProtoBuf.ProtoContract(Name = @"PBPeculiarMemberInfo")]
    [Serializable]
    public class PBPeculiarMemberInfo : IExtensible
    {
        /// <summary>
        /// Has no ProtoMember tag, so decoding never sets it; it stays false until client code
        /// changes it.
        /// </summary>
        public bool IsNew = false;

        private int _memberId = default(int);
        /// <summary>
        /// An optional field with a DefaultValue of 0: protobuf-net skips writing a value equal to
        /// that default, and an absent field leaves the backing value at 0, so a sent 0 and a
        /// missing field cannot be told apart.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"memberId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int memberId
        {
            get { return _memberId; }
            set { _memberId = value; }
        }
        private int _geniusId = default(int);
        /// <summary>
        /// Fields 2 to 5 follow the same optional pattern; TwosComplement writes an int as a plain
        /// varint, so a negative value takes ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"geniusId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int geniusId
        {
            get { return _geniusId; }
            set { _geniusId = value; }
        }
        private int _geniusLine = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"geniusLine", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int geniusLine
        {
            get { return _geniusLine; }
            set { _geniusLine = value; }
        }
        private int _level = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _exp = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        private double _talent = default(double);
        /// <summary>
        /// An optional double with a default of 0.0; a talent of exactly 0.0 is not written, and
        /// reads back as 0.0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"talent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(double))]
        public double talent
        {
            get { return _talent; }
            set { _talent = value; }
        }
        private int _state = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        private int _buildId = default(int); //套用了这个成员的建筑物id，如果没有被套用，则为0
        /// <summary>
        /// This is the serialized building id; it is separate from the BulidId property below.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int buildId
        {
            get { return _buildId; }
            set { _buildId = value; }
        }

        /// <summary>
        /// Not serialized and only changed through SetBulidId, so it can hold a different value
        /// from the decoded buildId field.
        /// </summary>
        public int BulidId { get; private set; }
        public void SetBulidId(int bulidId)
        {
            BulidId = bulidId;
        }

        private IExtension extensionObject;
        /// <summary>
        /// An explicit interface implementation; the extension field stays null until protobuf-net
        /// asks for it with createIfMissing true, which is where unknown fields are kept.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::ProtoBuf.ProtoContract(Name = @"PBAllianceBossHurtRanker")]
    [Serializable]
    public class PBAllianceBossHurtRanker : IExtensible
    {
        /// <summary>
        /// Filled by SetRankIndex after decoding, because it never travels on the wire.
        /// </summary>
        public int RankIndex = 0; // 排名

        private long _allianceId = default(long);
        /// <summary>
        /// A 64-bit id encoded as a varint; an absent field reads as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long allianceId
        {
            get { return _allianceId; }
            set { _allianceId = value; }
        }

        private long _roleId = default(long);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        /// <summary>
        /// String fields start as an empty string rather than null, matching DefaultValue(""), so
        /// an absent name reads as "" and an empty name is not written.
        /// </summary>
        private string _roleName = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string roleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }

        private string _allianceName = string.Empty;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }

        private string _allianceTag = string.Empty;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string allianceTag
        {
            get { return _allianceTag; }
            set { _allianceTag = value; }
        }

        private string _allianceSymbol = string.Empty;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"allianceSymbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string allianceSymbol
        {
            get { return _allianceSymbol; }
            set { _allianceSymbol = value; }
        }


        private int _totalHurt = default(int);
        /// <summary>
        /// Fields 7 and 8 are optional ints; 0 is both their default and the value they take when
        /// absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"totalHurt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int totalHurt
        {
            get { return _totalHurt; }
            set { _totalHurt = value; }
        }

        private int _lastTime = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int lastTime
        {
            get { return _lastTime; }
            set { _lastTime = value; }
        }

        /// <summary>
        /// Assigns the same public field that callers can also set directly.
        /// </summary>
        public void SetRankIndex(int index)
        {
            RankIndex = index;
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }


    [global::ProtoBuf.ProtoContract(Name = @"S2CAllianceBossKillTimeRank")]
    [Serializable]
    public class S2CAllianceBossKillTimeRank : IExtensible
    {
        /// <summary>
        /// Client-side page number only; like RankIndex it has no ProtoMember tag.
        /// </summary>
        public int RankPage = 0; // 排名页

        private int _bossId = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"bossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bossId
        {
            get { return _bossId; }
            set { _bossId = value; }
        }

        private int _degree = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"degree", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int degree
        {
            get { return _degree; }
            set { _degree = value; }
        }

        private int _type = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _opt = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"opt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int opt
        {
            get { return _opt; }
            set { _opt = value; }
        }

        private int _selfRank = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"selfRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int selfRank
        {
            get { return _selfRank; }
            set { _selfRank = value; }
        }

        /// <summary>
        /// A nested message with a null default; it stays null when the field is absent, so readers
        /// must check before dereferencing it.
        /// </summary>
        private net_pb.PBRanker _selfData = default(net_pb.PBRanker);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"selfData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(net_pb.PBRanker))]
        public net_pb.PBRanker selfData
        {
            get { return _selfData; }
            set { _selfData = value; }
        }

        /// <summary>
        /// A read-only list with no setter: protobuf-net adds decoded entries into this existing
        /// instance, so merging into a reused object appends to any earlier entries, and an empty
        /// list writes nothing.
        /// </summary>
        private readonly List<net_pb.PBRanker> _ranking = new List<net_pb.PBRanker>();
        [global::ProtoBuf.ProtoMember(7, Name = @"ranking", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<net_pb.PBRanker> ranking
        {
            get { return _ranking; }
        }

        public void SetRankPage(int page)
        {
            RankPage = page;
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name = @"PBRanker")]
    public class PBRanker : IExtensible
    {
        public int RankIndex = 0; // 排名

        private long _user_id;
        /// <summary>
        /// Required fields carry no DefaultValue and are written even when they hold 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        private long _role_id;
        [ProtoMember(2, IsRequired = true, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        private string _role_name;
        /// <summary>
        /// Unlike the optional strings, this has no initializer, so it stays null unless it is
        /// decoded or assigned.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"role_name", DataFormat = DataFormat.Default)]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }

        }

        private long _allianceId = default(long);
        /// <summary>
        /// From field 4 on, the fields are optional again and are omitted when they equal their
        /// defaults.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"allianceId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long allianceId
        {
            get { return _allianceId; }
            set { _allianceId = value; }
        }

        private string _aliance_tag = string.Empty;
        [ProtoMember(5, IsRequired = false, Name = @"aliance_tag", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string aliance_tag
        {
            get { return _aliance_tag; }
            set { _aliance_tag = value; }
        }

        private string _aliance_name = string.Empty;
        [ProtoMember(6, IsRequired = false, Name = @"aliance_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string aliance_name
        {
            get { return _aliance_name; }
            set { _aliance_name = value; }
        }

        private double _value;
        /// <summary>
        /// A required double, so a value of 0.0 is still written on every encode.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public double value
        {
            get { return _value; }
            set { _value = value; }
        }

        private string _aliance_icon = string.Empty;
        [ProtoMember(8, IsRequired = false, Name = @"aliance_icon", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string aliance_icon
        {
            get { return _aliance_icon; }
            set { _aliance_icon = value; }
        }

        private string _avatar = string.Empty;
        /// <summary>
        /// The two avatar strings are both optional and default to empty; an empty string is not
        /// sent.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"avatar", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }

        private string _avatarCustom = string.Empty;
        [ProtoMember(10, IsRequired = false, Name = @"avatarCustom", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string avatarCustom
        {
            get { return _avatarCustom; }
            set { _avatarCustom = value; }
        }

        /// <summary>
        /// Like the boss ranker, the rank position is set on the client after decoding, because it
        /// is not part of the message.
        /// </summary>
        public void SetRankIndex(int index)
        {
            RankIndex = index;
        }

        private IExtension extensionObject;
        /// <summary>
        /// Lazily creates the store for unknown field numbers, so re-encoding this ranker keeps
        /// fields it does not declare.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
