/*
 * A top-level list of S2CBattleTime entries under tag 1. Each entry carries its own nested
 * alliance list, so a single decode fills both levels.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CBattleTimes")]
  public partial class S2CBattleTimes : global::ProtoBuf.IExtensible
  {
    public S2CBattleTimes() {}

    /// <summary>
    /// An empty list writes nothing, so a message with no battle times encodes to zero bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CBattleTime> _battleTimes = new global::System.Collections.Generic.List<S2CBattleTime>();
    [global::ProtoBuf.ProtoMember(1, Name=@"battleTimes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CBattleTime> battleTimes
    {
      get { return _battleTimes; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
