/*
 * Protobuf-net contract PBShipSkin with a 64-bit roleId at tag 1 and seven optional 32-bit
 * integers at tags 2 to 8. Every field defaults to 0, so only non-zero values are sent, and a
 * receiver sees 0 for anything left out.
 */
using ProtoBuf;
namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PBShipSkin")]
    public class PBShipSkin : global::ProtoBuf.IExtensible
    {

        private long _roleId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(long))]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private int _skinId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"skinId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int skinId
        {
            get { return _skinId; }
            set { _skinId = value; }
        }
        private int _skinIdx;
        /// <summary>
        /// skinIdx at tag 3 is stored separately from skinId at tag 2, and neither is checked here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"skinIdx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int skinIdx
        {
            get { return _skinIdx; }
            set { _skinIdx = value; }
        }
        private int _active;
        /// <summary>
        /// active and inUse are plain ints rather than bools. Any non-zero value is carried as is,
        /// and 0 is not sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"active", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int active
        {
            get { return _active; }
            set { _active = value; }
        }
        private int _activeTime;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"activeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int activeTime
        {
            get { return _activeTime; }
            set { _activeTime = value; }
        }
        private int _inUse = default(int);
        /// <summary>
        /// The explicit default(int) initialiser here and on count and befCount leaves the field at
        /// 0, the same as the fields with no initialiser.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"inUse", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int inUse
        {
            get { return _inUse; }
            set { _inUse = value; }
        }
        private int _count = default(int);
        /// <summary>
        /// count and befCount are independent fields. Nothing in this class keeps them consistent
        /// or checks that either is non-negative.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        private int _befCount = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"befCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int befCount
        {
            get { return _befCount; }
            set { _befCount = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Unknown tags, for example any above 8, are kept here and written again when the object
        /// is re-serialized.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
