/*
 * Request message carrying a repeated list of PBPoint values under tag 1.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SPirateStateCDs")]
  public partial class C2SPirateStateCDs : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list is created up front and has no setter, so callers fill it with Add and decoding
    /// appends to it. An empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBPoint> _points = new global::System.Collections.Generic.List<PBPoint>();
    [global::ProtoBuf.ProtoMember(1, Name=@"points", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBPoint> points
    {
      get { return _points; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
