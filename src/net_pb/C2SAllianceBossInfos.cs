/*
 * Holds only allianceId at protobuf tag 1. A default instance serializes to zero bytes because 0
 * matches the declared DefaultValue and is skipped.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SAllianceBossInfos")]
  public partial class C2SAllianceBossInfos : global::ProtoBuf.IExtensible
  {
    private long _allianceId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long allianceId
    {
      get { return _allianceId; }
      set { _allianceId = value; }
    }

    /// <summary>
    /// Keeps any fields from a sender that this contract does not declare, so they survive a read
    /// followed by a write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
