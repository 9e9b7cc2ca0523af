/*
 * Wraps a repeated list of S2CBattleAlliance entries as field 1 of a protobuf-net message. Each
 * entry is written as its own length-delimited submessage, in list order.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CBattleAlliances")]
  public partial class S2CBattleAlliances : global::ProtoBuf.IExtensible
  {
    public S2CBattleAlliances() {}

    /// <summary>
    /// The list is created once and exposed only through a getter, so callers fill it with Add. An
    /// empty list puts nothing on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CBattleAlliance> _battleAlliances = new global::System.Collections.Generic.List<S2CBattleAlliance>();
    [global::ProtoBuf.ProtoMember(1, Name=@"battleAlliances", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CBattleAlliance> battleAlliances
    {
      get { return _battleAlliances; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
