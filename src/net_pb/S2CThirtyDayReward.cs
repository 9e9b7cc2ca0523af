/*
 * Protobuf-net message carrying three optional int fields, dayNum, rewardState and
 * stageRewardState, as fields 1 to 3. HasStage has no ProtoMember attribute, so it is not
 * serialized; it changes only through SetHasStage. The extension object holds fields this contract
 * does not declare.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CThirtyDayReward")]
  public class S2CThirtyDayReward : global::ProtoBuf.IExtensible
  {
    public S2CThirtyDayReward() {}
    		
    private bool _HasStage = false;
    public bool HasStage
    {
      get { return _HasStage; }
    }

    public void SetHasStage(bool has)
    {
      this._HasStage = has;
    }

    private int _dayNum;
    /// <summary>
    /// TwosComplement writes the value as a plain varint, and with DefaultValue 0, protobuf-net
    /// skips writing the field when it equals 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dayNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dayNum
    {
      get { return _dayNum; }
      set { _dayNum = value; }
    }
    private int _rewardState;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rewardState
    {
      get { return _rewardState; }
      set { _rewardState = value; }
    }
    private int _stageRewardState;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stageRewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stageRewardState
    {
      get { return _stageRewardState; }
      set { _stageRewardState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible implementation; Extensible.GetExtensionObject creates the store on
    /// demand when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
		
}
