/*
 * Carries two 64-bit values, refTime and saleGoldCD, three ints and a repeated int list goodId.
 * Every scalar is a plain varint left off the wire at zero, so the decoded object shows 0 both for
 * an absent field and an explicit zero. goodId is appended into its readonly list as entries
 * arrive.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CBlackMarket")]
  public partial class S2CBlackMarket : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// TwosComplement is plain varint: 300 goes out as key byte 0x08 then 0xAC 0x02, while any
    /// negative value takes ten bytes because it is sign-extended to 64 bits.
    /// </summary>
    private long _refTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"refTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long refTime
    {
      get { return _refTime; }
      set { _refTime = value; }
    }

    private int _saleGoldId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"saleGoldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int saleGoldId
    {
      get { return _saleGoldId; }
      set { _saleGoldId = value; }
    }

    private int _saleGoldBuy;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"saleGoldBuy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int saleGoldBuy
    {
      get { return _saleGoldBuy; }
      set { _saleGoldBuy = value; }
    }

    /// <summary>
    /// Tag 4 varint; as with refTime, 0 is the default and is not written.
    /// </summary>
    private long _saleGoldCD;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"saleGoldCD", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long saleGoldCD
    {
      get { return _saleGoldCD; }
      set { _saleGoldCD = value; }
    }

    private int _refNum;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"refNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int refNum
    {
      get { return _refNum; }
      set { _refNum = value; }
    }

    /// <summary>
    /// No IsPacked is set, so each int is written with its own key byte 0x30 followed by its
    /// varint; list order is kept and duplicates stay as separate entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _goodId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(6, Name=@"goodId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> goodId
    {
      get { return _goodId; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
