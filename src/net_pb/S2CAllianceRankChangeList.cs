/*
 * Batches S2CAllianceRankChange messages so one message can carry many rank changes as repeated
 * field 1.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAllianceRankChangeList")]
  public partial class S2CAllianceRankChangeList : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each element is a full nested S2CAllianceRankChange written as its own length-prefixed
    /// field. On read the elements are appended in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CAllianceRankChange> _rank_change_list = new global::System.Collections.Generic.List<S2CAllianceRankChange>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rank_change_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CAllianceRankChange> rank_change_list
    {
      get { return _rank_change_list; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
