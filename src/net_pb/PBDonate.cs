/*
 * Pairs a resource id with an amount as a two-field protobuf-net message. Both tags are required,
 * so a zero value is still written, and unknown tags are kept in the extension store.
 */
using ProtoBuf;
namespace net_pb
{
	[global::System.Serializable]
    [ProtoContract(Name = "PBDonate")]
    public class PBDonate : IExtensible
    {
        private int _resource_id;
        [ProtoMember(1, IsRequired = true, Name = "resource_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int resource_id
        {
            get { return _resource_id; }
            set { _resource_id = value; }
        }
        /// <summary>
        /// Inside the setter, value is the incoming argument; the backing field is _value, so the
        /// names do not collide.
        /// </summary>
        private int _value;
        [ProtoMember(2, IsRequired = true, Name = "value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
