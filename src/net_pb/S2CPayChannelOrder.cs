/*
 * Carries three integers (resutl, channel, type) and one string (order) under tags 1 to 4 through
 * protobuf-net. Members left at 0 or at the empty string equal their DefaultValue and are not
 * written, so a reader gets those same defaults back.
 */
using System;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CPayChannelOrder")]
  public class S2CPayChannelOrder : IExtensible
  {
    private int _resutl = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"resutl", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int resutl
    {
      get { return _resutl; }
      set { _resutl = value; }
    }
    private int _channel = default(int);
    [ProtoMember(2, IsRequired = false, Name=@"channel", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int channel
    {
      get { return _channel; }
      set { _channel = value; }
    }
    /// <summary>
    /// Only tag 3 identifies this member on the wire; the Name string affects schema output, not
    /// the encoded bytes.
    /// </summary>
    private int _type = default(int);
    [ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private string _order = "";
    [ProtoMember(4, IsRequired = false, Name=@"order", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string order
    {
      get { return _order; }
      set { _order = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
