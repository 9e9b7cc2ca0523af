/*
 * Carries two integer codes and two strings under tags 1 to 4 for protobuf-net. Integers default
 * to 0 and strings to the empty string, and a member equal to its DefaultValue is omitted when
 * written, so an empty orderId and an absent one read back the same.
 */
using System;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CChargeLogPush")]
  public class S2CChargeLogPush : IExtensible
  {
    private int _result = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _type = default(int);
    [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Strings are written as length-prefixed UTF-8, so a three-character ASCII orderId becomes one
    /// key byte, one length byte of 3, and three data bytes.
    /// </summary>
    private string _orderId = "";
    [ProtoMember(3, IsRequired = false, Name=@"orderId", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string orderId
    {
      get { return _orderId; }
      set { _orderId = value; }
    }
    private string _goodsId = "";
    [ProtoMember(4, IsRequired = false, Name=@"goodsId", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string goodsId
    {
      get { return _goodsId; }
      set { _goodsId = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
