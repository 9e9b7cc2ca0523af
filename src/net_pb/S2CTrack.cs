/*
 * Wraps a list of S2CWatchInfo entries, each of which may in turn nest hint and track
 * sub-messages.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTrack")]
  public partial class S2CTrack : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<S2CWatchInfo> _watch = new global::System.Collections.Generic.List<S2CWatchInfo>();
    /// <summary>
    /// The list exists from construction and has no setter. Decoding adds to it, and callers change
    /// its contents through the list itself.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"watch", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CWatchInfo> watch
    {
      get { return _watch; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
