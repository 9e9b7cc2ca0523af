/*
 * Carries one int, payGroup, under tag 1 as a protobuf message. A zero payGroup is omitted on
 * write and read back as zero, so the payload is then empty.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SGetCanHelpList")]
  public partial class C2SGetCanHelpList : global::ProtoBuf.IExtensible
  {
    private int _payGroup;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"payGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int payGroup
    {
      get { return _payGroup; }
      set { _payGroup = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
