// 航母状态更新：哪艘航母、状态、当前血量、维修剩余秒数（CVMgr.CVStateUpdate读取）
namespace net_pb
{
  public partial class S2CAirCraftCarrierState : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The ProtoContract attribute on the other declaration of S2CAirCraftCarrierState also applies
    /// to these members, because C# merges all partial declarations into one class. produceId is
    /// tag 1.
    /// </summary>
    private int _produceId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"produceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int produceId
    {
      get { return _produceId; }
      set { _produceId = value; }
    }

    private int _state;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }

    /// <summary>
    /// currentHp is tag 3. A value of 0 is left off the wire and reads back as 0, the same as an
    /// absent field.
    /// </summary>
    private int _currentHp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"currentHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int currentHp
    {
      get { return _currentHp; }
      set { _currentHp = value; }
    }

    /// <summary>
    /// needTime is tag 4 and is encoded as a plain int varint. A 0 is not sent, so a reader treats
    /// absent and zero alike.
    /// </summary>
    private int _needTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"needTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int needTime
    {
      get { return _needTime; }
      set { _needTime = value; }
    }

  }
}
