/*
 * Carries missionId and mission_type as optional varint ints under tags 1 and 2, and any field
 * left at 0 is not serialized.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SDoMission")]
  public partial class C2SDoMission : global::ProtoBuf.IExtensible
  {
    private int _missionId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"missionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int missionId
    {
      get { return _missionId; }
      set { _missionId = value; }
    }

    /// <summary>
    /// Key byte 0x10. A reader that gets no field 2 leaves mission_type at 0, the same as an
    /// explicit 0.
    /// </summary>
    private int _mission_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mission_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mission_type
    {
      get { return _mission_type; }
      set { _mission_type = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
