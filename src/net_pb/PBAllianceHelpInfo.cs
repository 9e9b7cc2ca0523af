/*
 * Describes one alliance help request as a protobuf-net message with nine tagged fields and an
 * extension store for unknown tags. Tags 1 to 3 (queue_type, queue_index, role_id) are marked
 * required and go out on the wire even when zero. Tags 4 to 9 are skipped while they hold their
 * default of 0 or the empty string.
 */
using ProtoBuf;
namespace net_pb
{
	[global::System.Serializable]
    [ProtoContract(Name = "PBAllianceHelpInfo")]
    public class PBAllianceHelpInfo : IExtensible
    {
        private int _queue_type;
        [ProtoMember(1, IsRequired = true, Name = "queue_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int queue_type
        {
            get { return _queue_type; }
            set { _queue_type = value; }
        }
        private int _queue_index;
        [ProtoMember(2, IsRequired = true, Name = "queue_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int queue_index
        {
            get { return _queue_index; }
            set { _queue_index = value; }
        }
        /// <summary>
        /// role_id is a long, so as a TwosComplement varint it carries the full 64-bit range, while
        /// the int fields here are limited to 32 bits.
        /// </summary>
        private long _role_id;
        [ProtoMember(3, IsRequired = true, Name = "role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }
        private int _help_max;
        [ProtoMember(4, IsRequired = false, Name = "help_max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int help_max
        {
            get { return _help_max; }
            set { _help_max = value; }
        }
        private int _cur_help;
        [ProtoMember(5, IsRequired = false, Name = "cur_help", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cur_help
        {
            get { return _cur_help; }
            set { _cur_help = value; }
        }
        private int _create_time;
        [ProtoMember(6, IsRequired = false, Name = "create_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int create_time
        {
            get { return _create_time; }
            set { _create_time = value; }
        }
        /// <summary>
        /// Initialized to string.Empty to match its DefaultValue of "". An unset info is therefore
        /// skipped on write and reads back as empty rather than null.
        /// </summary>
        private string _info = string.Empty;
        [ProtoMember(7, IsRequired = false, Name = "info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string info
        {
            get { return _info; }
            set { _info = value; }
        }
        /// <summary>
        /// user_id is an optional long separate from the required role_id at tag 3, and it is
        /// omitted while it is 0.
        /// </summary>
        private long _user_id;
        [ProtoMember(8, IsRequired = false, Name = "user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        private int _end_time;
        [ProtoMember(9, IsRequired = false, Name = "end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }
        /// <summary>
        /// Holds fields with undeclared tags so they round-trip; protobuf-net creates it on demand
        /// through the IExtensible method below.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
