/*
 * Holds five string fields under tags 1 to 5 that protobuf-net writes as length-prefixed UTF-8,
 * and S2CPayChannelGoodsList holds a list of these entries. Each string starts as the empty
 * string, which matches its DefaultValue and is left out when written, so a reader cannot tell an
 * empty field from a missing one.
 */
using System;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CPayChannelGoods")]
  public class S2CPayChannelGoods : IExtensible
  {
    /// <summary>
    /// Initialized to the empty string, so a decoded entry without tag 1 yields an empty goodsId
    /// rather than null.
    /// </summary>
    private string _goodsId = "";
    [ProtoMember(1, IsRequired = false, Name=@"goodsId", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string goodsId
    {
      get { return _goodsId; }
      set { _goodsId = value; }
    }
    private string _pay = "";
    [ProtoMember(2, IsRequired = false, Name=@"pay", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string pay
    {
      get { return _pay; }
      set { _pay = value; }
    }
    private string _title = "";
    [ProtoMember(3, IsRequired = false, Name=@"title", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }
    private string _body = "";
    [ProtoMember(4, IsRequired = false, Name=@"body", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string body
    {
      get { return _body; }
      set { _body = value; }
    }
    /// <summary>
    /// Tag 5 is the highest tag used; because old bytes are matched by number, a new member needs
    /// an unused tag rather than one from 1 to 5.
    /// </summary>
    private string _payVirtual = "";
    [ProtoMember(5, IsRequired = false, Name=@"payVirtual", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue("")]
    public string payVirtual
    {
      get { return _payVirtual; }
      set { _payVirtual = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
