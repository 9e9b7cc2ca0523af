/*
 * Two required int fields, power and last_logout_time, serialized by protobuf-net as varints. Both
 * are always written, even when 0.
 */
using System;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2COtherForceTowerAttr")]
    public class S2COtherForceTowerAttr : global::ProtoBuf.IExtensible
    {

        public S2COtherForceTowerAttr() {}

        private int _power;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }

        /// <summary>
        /// A 32-bit signed int, so values above 2147483647 cannot be stored. A five-byte varint
        /// covers any non-negative value.
        /// </summary>
        private int _last_logout_time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"last_logout_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int last_logout_time
        {
            get { return _last_logout_time; }
            set { _last_logout_time = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
