// 金币航母购买倒计时重置：新的剩余秒数（CVMgr.ResetBuyCVTime读取）
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2cResetBuyTime")]
  public partial class S2cResetBuyTime : global::ProtoBuf.IExtensible
  {
    private long _buyTime;
    /// <summary>
    /// A 64-bit varint. 0 is the default and is not sent, so a reset to zero reads back the same as
    /// a missing field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long buyTime
    {
      get { return _buyTime; }
      set { _buyTime = value; }
    }

    /// <summary>
    /// Unknown fields received with this message are kept here, created on first need, so
    /// serializing again passes them along.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
