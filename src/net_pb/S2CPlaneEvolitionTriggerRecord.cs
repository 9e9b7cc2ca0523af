/*
 * Carries three optional ints, produceId, triggerLevel and triggerQuality, as varints at tags 1 to
 * 3. Each defaults to 0 and is left off the wire when it is 0, so a record whose values are all 0
 * encodes to zero bytes and decodes back to all zeros.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CPlaneEvolitionTriggerRecord")]
  public partial class S2CPlaneEvolitionTriggerRecord : global::ProtoBuf.IExtensible
  {
    public S2CPlaneEvolitionTriggerRecord() {}

    private int _produceId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"produceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int produceId
    {
      get { return _produceId; }
      set { _produceId = value; }
    }
  
    /// <summary>
    /// Plain int32 varints with no range check, so any int the sender writes arrives unchanged.
    /// </summary>
    private int _triggerLevel;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"triggerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int triggerLevel
    {
      get { return _triggerLevel; }
      set { _triggerLevel = value; }
    }
  
    private int _triggerQuality;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"triggerQuality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int triggerQuality
    {
      get { return _triggerQuality; }
      set { _triggerQuality = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
