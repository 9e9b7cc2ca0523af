/*
 * Protobuf-net contract named PBNewGasahpon carrying two optional integer identifiers, boxId at
 * tag 1 and clientBoxId at tag 2, each left off the wire when zero.
 */
using ProtoBuf;
namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PBNewGasahpon")]
    public class PBNewGasahpon : global::ProtoBuf.IExtensible
    {
        private int _boxId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"boxId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int boxId
        {
            get { return _boxId; }
            set { _boxId = value; }
        }
        private int _clientBoxId;
        /// <summary>
        /// Tag 2 must stay distinct from boxId's tag 1. On read, a zero here cannot be told apart
        /// from a message that never set the field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"clientBoxId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int clientBoxId
        {
            get { return _clientBoxId; }
            set { _clientBoxId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
