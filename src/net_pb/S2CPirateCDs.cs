/*
 * Holds a list of S2CPirateCD entries, each a nested message with its own time and point.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CPirateCDs")]
  public partial class S2CPirateCDs : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Decoding appends entries in wire order; two entries for the same point stay as separate
    /// items, since nothing here merges them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CPirateCD> _pirateCD = new global::System.Collections.Generic.List<S2CPirateCD>();
    [global::ProtoBuf.ProtoMember(1, Name=@"pirateCD", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CPirateCD> pirateCD
    {
      get { return _pirateCD; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
