/*
 * Packs eid, tabId and num under tags 1 to 3 into one protobuf message. Each is a plain int with a
 * zero default, and protobuf-net omits it when writing while it stays at zero.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SExchangeShop")]
  public partial class C2SExchangeShop : global::ProtoBuf.IExtensible
  {
    private int _eid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"eid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int eid
    {
      get { return _eid; }
      set { _eid = value; }
    }

    private int _tabId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tabId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int tabId
    {
      get { return _tabId; }
      set { _tabId = value; }
    }

    /// <summary>
    /// TwosComplement writes num as a varint, so small positive counts take one byte. A negative
    /// value is sign-extended and takes ten bytes.
    /// </summary>
    private int _num;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
