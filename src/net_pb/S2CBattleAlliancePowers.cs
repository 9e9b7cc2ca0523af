/*
 * Defines a wire message whose only declared field is a repeated list of PBLongKeyValue entries
 * under tag 1. protobuf-net fills the list when reading, and any undeclared tags go to the
 * extension store.
 */
namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBattleAlliancePowers")]
    public class S2CBattleAlliancePowers : global::ProtoBuf.IExtensible
    {
        public S2CBattleAlliancePowers() {}
        
        /// <summary>
        /// The list is readonly and created up front, so the property is never null. Deserializing
        /// into an existing instance appends entries to it rather than replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBLongKeyValue> _alliancePowers = new global::System.Collections.Generic.List<PBLongKeyValue>();

        [global::ProtoBuf.ProtoMember(1, Name = @"alliancePowers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBLongKeyValue> alliancePowers
        {
            get { return _alliancePowers; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
