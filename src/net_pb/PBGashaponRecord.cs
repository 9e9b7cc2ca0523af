/*
 * Protobuf-net contract PBGashaponRecord with four optional 32-bit integer fields numbered 1 to 4.
 * It shares the itemId, itemNum and orderId names and tags 2 to 4 with PBGashapon, but carries
 * recordTime at tag 1 where PBGashapon has eggId. The file imports only System, so every ProtoBuf
 * name is fully qualified.
 */
using System;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PBGashaponRecord")]
    public class PBGashaponRecord : global::ProtoBuf.IExtensible
    {
        private int _recordTime;
        /// <summary>
        /// recordTime is a 32-bit int written as a varint. Zero, the declared default, is left out
        /// when serializing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"recordTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int recordTime
        {
            get { return _recordTime; }
            set { _recordTime = value; }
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
        /// Holds unrecognised fields read from the wire so they are written back unchanged.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
