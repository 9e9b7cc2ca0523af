/*
 * Sends orderId and contentId under tags 1 and 2 as one protobuf message. These match the first
 * two tags of C2SExtratGashpon in number and type. Unset ids stay at zero and are not written.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SGashaponNew")]
  public partial class C2SGashaponNew : global::ProtoBuf.IExtensible
  {
    private int _orderId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"orderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int orderId
    {
      get { return _orderId; }
      set { _orderId = value; }
    }

    private int _contentId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"contentId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int contentId
    {
      get { return _contentId; }
      set { _contentId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
