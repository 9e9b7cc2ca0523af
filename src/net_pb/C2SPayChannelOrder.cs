/*
 * Places an order through a payment channel with an int type, a string goodsId and a string
 * throughCargo under tags 1 to 3, each optional.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SPayChannelOrder")]
  public partial class C2SPayChannelOrder : global::ProtoBuf.IExtensible
  {
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Starts as the empty string, which is also its DefaultValue, so an unset or empty goodsId is
    /// not written and reads back as empty rather than null.
    /// </summary>
    private string _goodsId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goodsId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string goodsId
    {
      get { return _goodsId; }
      set { _goodsId = value; }
    }

    /// <summary>
    /// Uses the same empty-string default as goodsId. A non-empty value is written as UTF-8 with a
    /// length prefix under tag 3.
    /// </summary>
    private string _throughCargo = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"throughCargo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string throughCargo
    {
      get { return _throughCargo; }
      set { _throughCargo = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
