/*
 * A protobuf-net wrapper for a single repeated field of nested PBAllianceHelpInfo messages under
 * tag 1.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAllianceHelpInfos")]
  public partial class PBAllianceHelpInfos : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This getter-only list is created with the object, so callers add to it or clear it rather
    /// than assign a new one. Decoding appends entries in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBAllianceHelpInfo> _helps = new global::System.Collections.Generic.List<PBAllianceHelpInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"helps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAllianceHelpInfo> helps
    {
      get { return _helps; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
