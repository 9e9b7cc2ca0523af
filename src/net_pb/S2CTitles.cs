/*
 * Wraps a repeated list of PBTitle sub-messages, decoded into the list the getter returns.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTitles")]
  public partial class S2CTitles : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<PBTitle> _titles = new global::System.Collections.Generic.List<PBTitle>();
    /// <summary>
    /// Each title is a separate length-delimited entry under tag 1. Wire order is kept, and an
    /// empty message yields an empty list.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"titles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBTitle> titles
    {
      get { return _titles; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
