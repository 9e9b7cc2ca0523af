/*
 * Protobuf-net contract named PBNewGashaponFirstPirce that pairs an integer contentId at tag 1
 * with the integer FirstPirceNum at tag 2.
 */
using ProtoBuf;
namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PBNewGashaponFirstPirce")]
    public class PBNewGashaponFirstPirce : global::ProtoBuf.IExtensible
    {

        private int _contentId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"contentId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int contentId
        {
            get { return _contentId; }
            set { _contentId = value; }
        }
        private int _FirstPirceNum;
        /// <summary>
        /// The Name attribute only affects schema output, and tag 2 is what identifies this value
        /// in binary data. Under TwosComplement a negative value still encodes, but as a ten-byte
        /// varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"FirstPirceNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int FirstPirceNum
        {
            get { return _FirstPirceNum; }
            set { _FirstPirceNum = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
