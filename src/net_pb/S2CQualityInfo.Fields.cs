// 金币航母的购买/升级剩余秒数、是否已买、购买方式（CVMgr.SetBuyAndUpTime读取）
namespace net_pb
{
  public partial class S2CQualityInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// 64-bit varint at tag 1; 0 is left off the wire, so a zero buyTime and an absent one decode
    /// the same.
    /// </summary>
    private long _buyTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long buyTime
    {
      get { return _buyTime; }
      set { _buyTime = value; }
    }

    /// <summary>
    /// Same rules as buyTime at tag 2; the two are independent fields with no ordering check
    /// between them.
    /// </summary>
    private long _upTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"upTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long upTime
    {
      get { return _upTime; }
      set { _upTime = value; }
    }

    /// <summary>
    /// An int rather than a bool, so the encoded varint is kept as sent; 0 is the default.
    /// </summary>
    private int _isBuy;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isBuy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int isBuy
    {
      get { return _isBuy; }
      set { _isBuy = value; }
    }

    /// <summary>
    /// Raw int at tag 4; this class gives its values no meaning, and 0 is not written.
    /// </summary>
    private int _buyType;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"buyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int buyType
    {
      get { return _buyType; }
      set { _buyType = value; }
    }

  }
}
