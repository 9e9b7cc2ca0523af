/*
 * Carries one int, groupId, under tag 1 as a varint, and it is omitted from the encoding when 0.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SEpicMissionUnlock")]
  public partial class C2SEpicMissionUnlock : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A negative groupId is accepted by the setter and encoded in ten bytes.
    /// </summary>
    private int _groupId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int groupId
    {
      get { return _groupId; }
      set { _groupId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
