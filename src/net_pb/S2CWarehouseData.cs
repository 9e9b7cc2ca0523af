/*
 * Declares two protobuf-net contracts. S2CWarehouseData holds an id, a state, several long amounts
 * and a repeated list of PBWarehouseEventData, while S2CWarehouseDonationRankData only wraps a
 * repeated list of PBWarehouseDonationRank. There is no logic; the ProtoMember tags define the
 * wire layout, and zero scalars are omitted on write.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWarehouseData")]
  public partial class S2CWarehouseData : global::ProtoBuf.IExtensible
  {
    private int _dataId = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dataId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dataId
    {
      get { return _dataId; }
      set { _dataId = value; }
    }
    private int _state = default(int);
    /// <summary>
    /// An int state: 0 is both the default and the value read when tag 2 is missing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private long _dayLostSum = default(long);
    /// <summary>
    /// The long amounts from tag 3 to tag 6 use 64-bit varints, so values beyond the int range
    /// round-trip. Each is skipped when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"dayLostSum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long dayLostSum
    {
      get { return _dayLostSum; }
      set { _dayLostSum = value; }
    }
    private long _oil = default(long);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"oil", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long oil
    {
      get { return _oil; }
      set { _oil = value; }
    }
    private long _electric = default(long);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"electric", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long electric
    {
      get { return _electric; }
      set { _electric = value; }
    }
    private long _uranium = default(long);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"uranium", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long uranium
    {
      get { return _uranium; }
      set { _uranium = value; }
    }
    /// <summary>
    /// Tag 7, key 0x3A, so each event is a separate length-delimited record. The list is never null
    /// and grows by appending on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBWarehouseEventData> _eventList = new global::System.Collections.Generic.List<PBWarehouseEventData>();
    [global::ProtoBuf.ProtoMember(7, Name=@"eventList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBWarehouseEventData> eventList
    {
      get { return _eventList; }
    }
  
    private long _dayDonationResSum = default(long);
    /// <summary>
    /// Tag 8 is declared after the eventList at tag 7. Adding future fields needs a new unused tag
    /// number; reusing 1 to 8 would clash with existing data.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"dayDonationResSum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long dayDonationResSum
    {
      get { return _dayDonationResSum; }
      set { _dayDonationResSum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWarehouseDonationRankData")]
  public partial class S2CWarehouseDonationRankData : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<PBWarehouseDonationRank> _rankList = new global::System.Collections.Generic.List<PBWarehouseDonationRank>();
    /// <summary>
    /// Repeated PBWarehouseDonationRank under key 0x0A. The list keeps wire order and applies no
    /// sorting, so any rank order comes only from the order the entries arrive in.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"rankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBWarehouseDonationRank> rankList
    {
      get { return _rankList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
