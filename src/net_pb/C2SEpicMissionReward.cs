/*
 * Carries a single missionId as varint field 1. Leaving it at 0 produces an empty message, and a
 * reader then sees 0.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SEpicMissionReward")]
  public partial class C2SEpicMissionReward : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A missionId of 42 encodes as 0x08 0x2A.
    /// </summary>
    private int _missionId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"missionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int missionId
    {
      get { return _missionId; }
      set { _missionId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
