/*
 * Wraps one PBIntMap under tag 1 for protobuf-net. funcSwitchs stays null unless the message
 * contains that tag, so callers have to check it before reading.
 */
using System;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CFunctionSwitch")]
  public class S2CFunctionSwitch : IExtensible
  {
    private PBIntMap _funcSwitchs = null;
    [ProtoMember(1, IsRequired = false, Name=@"funcSwitchs", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue(null)]
    public PBIntMap funcSwitchs
    {
      get { return _funcSwitchs; }
      set { _funcSwitchs = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
