/*
 * Carries one repeated list of PBRanker entries at tag 1; protobuf-net fills it by appending each
 * decoded entry, and fields this class does not declare are kept for re-encoding.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAllianceScienceRank")]
  public partial class S2CAllianceScienceRank : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Readonly and created up front, so rank is never null; an empty list writes no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBRanker> _rank = new global::System.Collections.Generic.List<PBRanker>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBRanker> rank
    {
      get { return _rank; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
