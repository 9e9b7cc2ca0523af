/*
 * Carries three integer fields under tags 1 to 3 that protobuf-net reads and writes by tag number,
 * and S2CPower7DaysEventNotice holds a list of these. Each field is optional and reads back as 0
 * when its tag is absent from the stream.
 */
using System;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"PBPower7DaysReward")]
  public class PBPower7DaysReward : IExtensible
  {
    private int _eventId = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"eventId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int eventId
    {
      get { return _eventId; }
      set { _eventId = value; }
    }
    private int _rewardId = default(int);
    [ProtoMember(2, IsRequired = false, Name=@"rewardId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int rewardId
    {
      get { return _rewardId; }
      set { _rewardId = value; }
    }
    private int _state = default(int);
    [ProtoMember(3, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Holds tags this contract does not declare, so protobuf-net can keep unknown fields when a
    /// message is read and written again; it is only created when GetExtensionObject is called with
    /// createIfMissing true.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
