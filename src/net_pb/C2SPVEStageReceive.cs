/*
 * Claims a PVE stage reward, identifying the role by long roleId and the stage by chapterId and
 * orderId, with an int rewardType. All four fields are optional varints, omitted when zero.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SPVEStageReceive")]
  public partial class C2SPVEStageReceive : global::ProtoBuf.IExtensible
  {
    private long _roleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }

    /// <summary>
    /// Tag numbers, not member order, decide how each field is keyed on the wire, so reordering
    /// members here does not change the encoding.
    /// </summary>
    private int _rewardType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rewardType
    {
      get { return _rewardType; }
      set { _rewardType = value; }
    }

    private int _chapterId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"chapterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int chapterId
    {
      get { return _chapterId; }
      set { _chapterId = value; }
    }

    /// <summary>
    /// Together with chapterId it identifies the stage, as in C2SPVEStageAttack, where the same two
    /// fields use tags 2 and 3 instead of 3 and 4.
    /// </summary>
    private int _orderId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"orderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int orderId
    {
      get { return _orderId; }
      set { _orderId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
