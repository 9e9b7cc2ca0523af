/*
 * Protobuf-net wrapper that carries a repeated PBArg3 list at tag 1.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBArg3List")]
  public partial class PBArg3List : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Getter-only, so deserialization appends to this instance; each PBArg3 is written as a
    /// separate length-prefixed tag 1 entry, and list order is kept.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBArg3> _args = new global::System.Collections.Generic.List<PBArg3>();
    [global::ProtoBuf.ProtoMember(1, Name=@"args", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBArg3> args
    {
      get { return _args; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
