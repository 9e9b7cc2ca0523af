/*
 * Describes a player profile as a protobuf-net message with eleven fields, all optional. Every
 * string starts as string.Empty and every number at 0, matching the DefaultValue attributes. A
 * fresh or sparsely sent instance therefore reads back with empty strings rather than nulls, and
 * fields at their defaults take no bytes on the wire. Fields are matched by tag number, so tags 1
 * to 11 must stay in step with the peer's schema.
 */
using ProtoBuf;
namespace net_pb
{
	[global::System.Serializable]
    [ProtoContract(Name = "PBPlayerInfo")]
    public class PBPlayerInfo : IExtensible
    {
        /// <summary>
        /// Because user_id is optional too, a sender may leave out every identity field. An
        /// instance with all fields at their defaults and no extension data serializes to zero
        /// bytes.
        /// </summary>
        private long _user_id;
        [ProtoMember(1, IsRequired = false, Name = "user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        private long _role_id;
        [ProtoMember(2, IsRequired = false, Name = "role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }
        private string _role_name = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = "role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }
        private string _avatar = string.Empty;
        [ProtoMember(4, IsRequired = false, Name = "avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }
        /// <summary>
        /// power is a long here, wider than the int power in PBChatMessage. Values above
        /// int.MaxValue fit in this message but not in that one.
        /// </summary>
        private long _power;
        [ProtoMember(5, IsRequired = false, Name = "power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long power
        {
            get { return _power; }
            set { _power = value; }
        }
        private long _alliance_id;
        [ProtoMember(6, IsRequired = false, Name = "alliance_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long alliance_id
        {
            get { return _alliance_id; }
            set { _alliance_id = value; }
        }
        private string _alliance_name = string.Empty;
        [ProtoMember(7, IsRequired = false, Name = "alliance_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string alliance_name
        {
            get { return _alliance_name; }
            set { _alliance_name = value; }
        }
        private string _alliance_tag = string.Empty;
        [ProtoMember(8, IsRequired = false, Name = "alliance_tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string alliance_tag
        {
            get { return _alliance_tag; }
            set { _alliance_tag = value; }
        }
        private int _kills;
        [ProtoMember(9, IsRequired = false, Name = "kills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int kills
        {
            get { return _kills; }
            set { _kills = value; }
        }
        /// <summary>
        /// apply_time is an int, so it is limited to the 32-bit range, like create_time and
        /// end_time in PBAllianceHelpInfo.
        /// </summary>
        private int _apply_time;
        [ProtoMember(10, IsRequired = false, Name = "apply_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int apply_time
        {
            get { return _apply_time; }
            set { _apply_time = value; }
        }
        /// <summary>
        /// avatarCustom sits beside avatar at tag 4. Both start empty and are written only when
        /// non-empty.
        /// </summary>
        private string _avatarCustom = string.Empty;
        [ProtoMember(11, IsRequired = false, Name = "avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string avatarCustom
        {
            get { return _avatarCustom; }
            set { _avatarCustom = value; }
        }
        /// <summary>
        /// Created lazily by protobuf-net through the interface method to hold undeclared tags, so
        /// they round-trip.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
