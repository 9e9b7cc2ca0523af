/*
 * Wraps a repeated list of S2CPayChannelGoods under tag 1 for protobuf-net, which appends each
 * decoded entry to the readonly goods list in stream order.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CPayChannelGoodsList")]
  public class S2CPayChannelGoodsList : IExtensible
  {
    private readonly List<S2CPayChannelGoods> _goods = new List<S2CPayChannelGoods>();
    [ProtoMember(1, Name=@"goods", DataFormat = DataFormat.Default)]
    public List<S2CPayChannelGoods> goods
    {
      get { return _goods; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
