/*
 * Holds five ints, promotePayId, condValue, overTime, isRead and hasReward, a beginDate string, a
 * PBPromotePayReward list and a goodsIds string list. Scalars at their default, 0 or the empty
 * string, are not written. Both lists are get-only and filled by appending, so they are never
 * null.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CPromotePay")]
  public partial class S2CPromotePay : global::ProtoBuf.IExtensible
  {
    private int _promotePayId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"promotePayId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int promotePayId
    {
      get { return _promotePayId; }
      set { _promotePayId = value; }
    }

    private int _condValue;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"condValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int condValue
    {
      get { return _condValue; }
      set { _condValue = value; }
    }

    /// <summary>
    /// 32-bit varint at tag 3; 0 is not sent and reads back as 0.
    /// </summary>
    private int _overTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"overTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int overTime
    {
      get { return _overTime; }
      set { _overTime = value; }
    }

    /// <summary>
    /// Each PBPromotePayReward is a nested length-delimited entry under tag 4, and wire order is
    /// kept.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBPromotePayReward> _rewards = new global::System.Collections.Generic.List<PBPromotePayReward>();
    [global::ProtoBuf.ProtoMember(4, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBPromotePayReward> rewards
    {
      get { return _rewards; }
    }

    /// <summary>
    /// Carried as text; this class does not parse its format, and an empty string is not sent.
    /// </summary>
    private string _beginDate = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"beginDate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string beginDate
    {
      get { return _beginDate; }
      set { _beginDate = value; }
    }

    /// <summary>
    /// isRead and hasReward are ints, so values other than 0 and 1 pass through untouched.
    /// </summary>
    private int _isRead;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"isRead", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int isRead
    {
      get { return _isRead; }
      set { _isRead = value; }
    }

    /// <summary>
    /// Repeated string at tag 7: each id is its own length-delimited entry, so "x" goes out as 0x3A
    /// 0x01 0x78.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _goodsIds = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(7, Name=@"goodsIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> goodsIds
    {
      get { return _goodsIds; }
    }

    /// <summary>
    /// Varint at tag 8; left off the wire when 0.
    /// </summary>
    private int _hasReward;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"hasReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hasReward
    {
      get { return _hasReward; }
      set { _hasReward = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
