/*
 * Holds battleTimeId as protobuf tag 1 for protobuf-net to read and write.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SBattleGetMembers")]
  public partial class C2SBattleGetMembers : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A value of 0 is omitted as the default. A value of 300 encodes as key 8 followed by the
    /// bytes 0xAC 0x02.
    /// </summary>
    private int _battleTimeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battleTimeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battleTimeId
    {
      get { return _battleTimeId; }
      set { _battleTimeId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
