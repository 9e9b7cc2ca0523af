/*
 * Carries one chat room member as a protobuf-net message. Six of its nine fields are required:
 * role_id, role_name, job, join_time, chatRoomId and avatar, at tags 1, 2, 5, 6, 7 and 8. These
 * are written regardless of value. allianceId, aliance_tag and userId are dropped from the wire at
 * their defaults.
 */
using ProtoBuf;

namespace net_pb
{
	[global::System.Serializable]
    [ProtoContract(Name = "PBChatMember")]
    public class PBChatMember : IExtensible
    {
        private long _role_id;
        [ProtoMember(1, IsRequired = true, Name = "role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }
        /// <summary>
        /// role_name has no initializer, so it stays null until it is assigned or read, unlike
        /// aliance_tag, which starts as string.Empty. Code that reads a freshly built instance
        /// should expect null here.
        /// </summary>
        private string _role_name;
        [ProtoMember(2, IsRequired = true, Name = "role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }
        private long _allianceId;
        [ProtoMember(3, IsRequired = false, Name = "allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long allianceId
        {
            get { return _allianceId; }
            set { _allianceId = value; }
        }
        /// <summary>
        /// Starts as string.Empty to line up with its DefaultValue, so a tag left untouched is not
        /// written.
        /// </summary>
        private string _aliance_tag = string.Empty;
        [ProtoMember(4, IsRequired = false, Name = "aliance_tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string aliance_tag
        {
            get { return _aliance_tag; }
            set { _aliance_tag = value; }
        }
        private int _job;
        [ProtoMember(5, IsRequired = true, Name = "job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int job
        {
            get { return _job; }
            set { _job = value; }
        }
        private int _join_time;
        [ProtoMember(6, IsRequired = true, Name = "join_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int join_time
        {
            get { return _join_time; }
            set { _join_time = value; }
        }
        private long _chatRoomId;
        [ProtoMember(7, IsRequired = true, Name = "chatRoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long chatRoomId
        {
            get { return _chatRoomId; }
            set { _chatRoomId = value; }
        }
        /// <summary>
        /// Like role_name, avatar starts null rather than empty.
        /// </summary>
        private string _avatar;
        [ProtoMember(8, IsRequired = true, Name = "avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }
        private long _userId;
        [ProtoMember(9, IsRequired = false, Name = "userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        /// <summary>
        /// Extension store for unrecognized tags, filled lazily by protobuf-net through the
        /// interface method below.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
