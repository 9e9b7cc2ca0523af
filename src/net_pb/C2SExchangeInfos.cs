/*
 * Holds a single tabId as a protobuf message under tag 1, encoded as a varint. Zero is left off
 * the wire, so tabId 0 and an empty payload read back the same.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SExchangeInfos")]
  public partial class C2SExchangeInfos : global::ProtoBuf.IExtensible
  {
    private int _tabId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"tabId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int tabId
    {
      get { return _tabId; }
      set { _tabId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
