/*
 * Carries one chat message, together with its sender's profile, alliance and display data, as a
 * protobuf-net message of 27 tagged fields. Ten fields are required and written even at their
 * default values: type, role_id, vip_level, role_name, content, time, avatar, power, kill and
 * userId. The rest are optional and omitted at 0, false or the empty string. The two repeated
 * fields, display_content and display_param, are readonly lists that deserialization appends to.
 * PBChatRecord wraps a list of these messages.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace net_pb
{
	[global::System.Serializable]
    [ProtoContract(Name = "PBChatMessage")]
    public class PBChatMessage : IExtensible
    {
        private int _type;
        [ProtoMember(1, IsRequired = true, Name = "type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private long _role_id;
        [ProtoMember(2, IsRequired = true, Name = "role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }
        private int _vip_level;
        [ProtoMember(3, IsRequired = true, Name = "vip_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vip_level
        {
            get { return _vip_level; }
            set { _vip_level = value; }
        }
        private long _allianceId;
        [ProtoMember(4, IsRequired = false, Name = "allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long allianceId
        {
            get { return _allianceId; }
            set { _allianceId = value; }
        }
        private string _aliance_tag = string.Empty;
        [ProtoMember(5, IsRequired = false, Name = "aliance_tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string aliance_tag
        {
            get { return _aliance_tag; }
            set { _aliance_tag = value; }
        }
        private int _alliance_rank;
        [ProtoMember(6, IsRequired = false, Name = "alliance_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int alliance_rank
        {
            get { return _alliance_rank; }
            set { _alliance_rank = value; }
        }
        /// <summary>
        /// role_name, content and avatar are required strings with no initializer, so they are null
        /// on a new instance until they are set or read.
        /// </summary>
        private string _role_name;
        [ProtoMember(7, IsRequired = true, Name = "role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }
        private string _content;
        [ProtoMember(8, IsRequired = true, Name = "content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        private int _time;
        [ProtoMember(9, IsRequired = true, Name = "time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int time
        {
            get { return _time; }
            set { _time = value; }
        }
        private string _avatar;
        [ProtoMember(10, IsRequired = true, Name = "avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }
        /// <summary>
        /// Optional long at tag 11. A value of 0 is not written, so a receiver cannot tell 0 apart
        /// from an absent field.
        /// </summary>
        private long _chatRoomId;
        [ProtoMember(11, IsRequired = false, Name = "chatRoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long chatRoomId
        {
            get { return _chatRoomId; }
            set { _chatRoomId = value; }
        }
        private long _chatToRole;
        [ProtoMember(12, IsRequired = false, Name = "chatToRole", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long chatToRole
        {
            get { return _chatToRole; }
            set { _chatToRole = value; }
        }
        private string _aliance_name = string.Empty;
        [ProtoMember(13, IsRequired = false, Name = "aliance_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string aliance_name
        {
            get { return _aliance_name; }
            set { _aliance_name = value; }
        }
        /// <summary>
        /// power and kill are required 32-bit ints, so they go on the wire even at 0. A negative
        /// value would cost ten bytes as a TwosComplement varint.
        /// </summary>
        private int _power;
        [ProtoMember(14, IsRequired = true, Name = "power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }
        private int _kill;
        [ProtoMember(15, IsRequired = true, Name = "kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int kill
        {
            get { return _kill; }
            set { _kill = value; }
        }
        private long _userId;
        [ProtoMember(16, IsRequired = true, Name = "userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        /// <summary>
        /// The bool uses DataFormat.Default, a one-byte varint of 0 or 1. false matches the
        /// DefaultValue and is skipped.
        /// </summary>
        private bool _vipActive;
        [ProtoMember(17, IsRequired = false, Name = "vipActive", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool vipActive
        {
            get { return _vipActive; }
            set { _vipActive = value; }
        }
        private int _titleId;
        [ProtoMember(18, IsRequired = false, Name = "titleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int titleId
        {
            get { return _titleId; }
            set { _titleId = value; }
        }
        private long _mail_id;
        [ProtoMember(19, IsRequired = false, Name = "mail_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long mail_id
        {
            get { return _mail_id; }
            set { _mail_id = value; }
        }
        private int _display_type;
        [ProtoMember(20, IsRequired = false, Name = "display_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int display_type
        {
            get { return _display_type; }
            set { _display_type = value; }
        }
        /// <summary>
        /// Repeated int field written unpacked, so each element carries its own tag 21 and varint;
        /// three ints cost three tag bytes plus their values. The readonly list is appended to when
        /// reading, so deserializing into an existing instance adds to whatever is already in it.
        /// </summary>
        private readonly List<int> _display_content = new List<int>();
        [ProtoMember(21, Name = "display_content", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> display_content { get { return _display_content; } }

        /// <summary>
        /// Repeated string field at tag 22, handled like display_content. Element order is kept on
        /// the wire, and an empty list writes nothing.
        /// </summary>
        private readonly List<string> _display_param = new List<string>();
        [ProtoMember(22, Name = "display_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> display_param { get { return _display_param; } }

        /// <summary>
        /// chatId is an optional long distinct from mail_id at tag 19 and chatRoomId at tag 11.
        /// Like them, it is omitted while it is 0.
        /// </summary>
        private long _chatId;
        [ProtoMember(23, IsRequired = false, Name = "chatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long chatId
        {
            get { return _chatId; }
            set { _chatId = value; }
        }	
		/// <summary>
		/// Tag 24 is the wire key. The Name string only labels the field in the schema, so changing
		/// it does not change the bytes.
		/// </summary>
		private string _lanuage = string.Empty;
        [ProtoMember(24, IsRequired = false, Name = "lanuage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string lanuage
        {
            get { return _lanuage; }
            set { _lanuage = value; }
        }
		private bool _isfinsh;
        [ProtoMember(25, IsRequired = false, Name = "isfinsh", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isfinsh
        {
            get { return _isfinsh; }
            set { _isfinsh = value; }
        }
		private string _country_flag = string.Empty;
        [ProtoMember(26, IsRequired = false, Name = "country_flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string country_flag
        {
            get { return _country_flag; }
            set { _country_flag = value; }
        }
        /// <summary>
        /// avatarCustom at tag 27 is optional, alongside the required avatar at tag 10. It starts
        /// empty and is written only once it is set to a non-empty string.
        /// </summary>
        private string _avatarCustom = string.Empty;
        [ProtoMember(27, IsRequired = false, Name = "avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string avatarCustom
        {
            get { return _avatarCustom; }
            set { _avatarCustom = value; }
        }
		/// <summary>
		/// Keeps fields with any undeclared tag, so a message can be relayed without losing them.
		/// </summary>
		private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
