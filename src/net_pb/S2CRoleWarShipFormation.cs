/*
 * Wraps a list of S2CWarShipFormation messages, each encoded as its own length-delimited entry
 * under tag 1.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CRoleWarShipFormation")]
  public partial class S2CRoleWarShipFormation : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<S2CWarShipFormation> _formation = new global::System.Collections.Generic.List<S2CWarShipFormation>();
    /// <summary>
    /// The list is created with the object and has no setter, so decoding adds formations to it in
    /// wire order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CWarShipFormation> formation
    {
      get { return _formation; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
