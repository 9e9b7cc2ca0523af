/*
 * Defines a protobuf-net message contract named PBGashapon that carries four optional 32-bit
 * integers under field numbers 1 to 4. Each property reads and writes its own backing field, and
 * the serializer finds the properties through their ProtoMember attributes.
 */
using System;
using ProtoBuf;

namespace net_pb
{
    [Serializable, ProtoContract(Name = @"PBGashapon")]
    public class PBGashapon : global::ProtoBuf.IExtensible
    {
        private int _eggId;
        /// <summary>
        /// Tag 1 is what identifies this value in binary data, so renaming the property does no
        /// harm, but changing the number breaks compatibility. With IsRequired false and a default
        /// of 0, a zero is left out when writing, and a missing field reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"eggId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int eggId
        {
            get { return _eggId; }
            set { _eggId = value; }
        }
        private int _itemId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        private int _itemNum;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"itemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int itemNum
        {
            get { return _itemNum; }
            set { _itemNum = value; }
        }
        private int _orderId;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"orderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int orderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Lets protobuf-net keep fields it does not recognise, so they survive a read followed by
        /// a re-write. The store is created only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
