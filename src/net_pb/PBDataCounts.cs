/*
 * Protobuf-net wrapper that carries a repeated PBDataCount list at tag 1.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBDataCounts")]
  public partial class PBDataCounts : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Getter-only, so reading appends into this list; elements keep their order, and duplicate
    /// type values are not merged.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBDataCount> _datas = new global::System.Collections.Generic.List<PBDataCount>();
    [global::ProtoBuf.ProtoMember(1, Name=@"datas", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBDataCount> datas
    {
      get { return _datas; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
