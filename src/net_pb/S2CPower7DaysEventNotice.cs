/*
 * Sends an eventId (tag 1) and a list of PBPower7DaysReward entries (tag 2) through protobuf-net;
 * each reward also carries an eventId field of its own.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CPower7DaysEventNotice")]
  public class S2CPower7DaysEventNotice : IExtensible
  {
    private int _eventId = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"eventId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int eventId
    {
      get { return _eventId; }
      set { _eventId = value; }
    }
    /// <summary>
    /// Each reward is a separate length-prefixed tag-2 entry, decoded in order and appended to this
    /// readonly list.
    /// </summary>
    private readonly List<PBPower7DaysReward> _rewards = new List<PBPower7DaysReward>();
    [ProtoMember(2, Name=@"rewards", DataFormat = DataFormat.Default)]
    public List<PBPower7DaysReward> rewards
    {
      get { return _rewards; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
