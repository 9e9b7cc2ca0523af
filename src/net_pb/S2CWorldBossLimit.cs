/*
 * Holds three optional ints at tags 1 to 3: cdStart, cdEnd and atkCount. protobuf-net omits each
 * one when it is 0, and leaves it at 0 when its tag is absent.
 */
using System;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CWorldBossLimit")]
    public class S2CWorldBossLimit : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// cdStart and cdEnd are stored as given. Nothing in this class checks any ordering between
        /// them, so that order is up to whoever sets them.
        /// </summary>
        private int _cdStart;
        private int _cdEnd;
        private int _atkCount;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"cdStart", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cdStart
        {
            get { return _cdStart; }
            set { _cdStart = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cdEnd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cdEnd
        {
            get { return _cdEnd; }
            set { _cdEnd = value; }
        }
        /// <summary>
        /// atkCount accepts any int, including negatives, which encode as ten-byte varints. A count
        /// of 0 cannot be told apart from a missing tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"atkCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int atkCount
        {
            get { return _atkCount; }
            set { _atkCount = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
