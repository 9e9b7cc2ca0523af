/*
 * Carries four optional ints, payGroup, endTime, overTime and state, at tags 1 to 4. Each is
 * written as a varint and skipped when it is 0. The two time values are plain int32, so any
 * timestamp or duration they carry is limited to int range, and this class fixes no unit for them.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CPlaneEvolutionTrigger")]
  public partial class S2CPlaneEvolutionTrigger : global::ProtoBuf.IExtensible
  {
    public S2CPlaneEvolutionTrigger() {}

    private int _payGroup;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"payGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int payGroup
    {
      get { return _payGroup; }
      set { _payGroup = value; }
    }
  
    /// <summary>
    /// A 0 here cannot be told apart from an absent endTime, because both decode to 0.
    /// </summary>
    private int _endTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
  
    /// <summary>
    /// Holds its own value, independent of endTime. Nothing here checks how the two relate.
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
    /// A bare int with no enum, so any value the sender writes arrives unchanged.
    /// </summary>
    private int _state;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
