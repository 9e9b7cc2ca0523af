/*
 * Declares four protobuf-net contracts for stage data. S2CPVEStageInfos carries a roleId, a
 * chapters list of PBIntKeyValue pairs and a list of PBPVEStageInfo records; S2CPVEStageAttack
 * wraps a single PBPVEStageInfo; and the two reward messages combine chapter and order ids with a
 * nested PBRewardList. The classes only describe wire layout, with protobuf-net doing all encoding
 * by tag number. Nested message fields default to null, while lists are never null.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CPVEStageInfos")]
  public partial class S2CPVEStageInfos : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Long varint under key 0x08. A roleId of 0 is not written, and reads back as 0 when the field
    /// is absent.
    /// </summary>
    private long _roleId = default(long);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Repeated PBIntKeyValue under key 0x12. The list preserves wire order and does not merge or
    /// deduplicate entries sharing a key, so any lookup built from it must decide how to treat
    /// duplicate keys.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _chapters = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(2, Name=@"chapters", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> chapters
    {
      get { return _chapters; }
    }
  
    /// <summary>
    /// Tag 3, key 0x1A. Appended to on read, like the other getter-only lists, so it keeps the
    /// order the elements arrive in.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBPVEStageInfo> _infos = new global::System.Collections.Generic.List<PBPVEStageInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBPVEStageInfo> infos
    {
      get { return _infos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CPVEStageAttack")]
  public partial class S2CPVEStageAttack : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null by default and after reading a message without tag 1; callers must check info before
    /// use.
    /// </summary>
    private PBPVEStageInfo _info = default(PBPVEStageInfo);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPVEStageInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CPVEStageReceive")]
  public partial class S2CPVEStageReceive : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// rewardType, chapterId and orderId are plain ints omitted when 0, so a chapterId of 0 cannot
    /// be told apart from a missing one.
    /// </summary>
    private int _rewardType = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rewardType
    {
      get { return _rewardType; }
      set { _rewardType = value; }
    }
    private int _chapterId = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"chapterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int chapterId
    {
      get { return _chapterId; }
      set { _chapterId = value; }
    }
    private int _orderId = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"orderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int orderId
    {
      get { return _orderId; }
      set { _orderId = value; }
    }
    private int _receive = default(int);
    /// <summary>
    /// An int rather than a bool; every integer value round-trips, and 0 is both the default and
    /// what an absent field reads as.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"receive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int receive
    {
      get { return _receive; }
      set { _receive = value; }
    }
    private PBRewardList _rewards = default(PBRewardList);
    /// <summary>
    /// Nested PBRewardList under tag 5 (key 0x2A). It stays null unless the message contains that
    /// tag, so reward handling must cope with null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBRewardList rewards
    {
      get { return _rewards; }
      set { _rewards = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CPVEStageAttackRewards")]
  public partial class S2CPVEStageAttackRewards : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// S2CPVEStageAttackRewards reuses chapterId and orderId from S2CPVEStageReceive but under tags
    /// 1 and 2 instead of 2 and 3. The two messages are not wire-compatible with each other.
    /// </summary>
    private int _chapterId = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chapterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int chapterId
    {
      get { return _chapterId; }
      set { _chapterId = value; }
    }
    private int _orderId = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"orderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int orderId
    {
      get { return _orderId; }
      set { _orderId = value; }
    }
    private PBRewardList _rewards = default(PBRewardList);
    /// <summary>
    /// Tag 3 here versus tag 5 in S2CPVEStageReceive, so the same PBRewardList type travels under
    /// different keys (0x1A vs 0x2A).
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBRewardList rewards
    {
      get { return _rewards; }
      set { _rewards = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
