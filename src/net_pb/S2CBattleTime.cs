/*
 * Groups the alliances for one battle time: battleTimeId at tag 1 and a repeated S2CBattleAlliance
 * list at tag 2. S2CBattleTimes nests a list of these messages, giving a two-level structure of
 * times, each with its alliances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CBattleTime")]
  public partial class S2CBattleTime : global::ProtoBuf.IExtensible
  {
    public S2CBattleTime() {}

    private int _battleTimeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battleTimeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battleTimeId
    {
      get { return _battleTimeId; }
      set { _battleTimeId = value; }
    }
  
    /// <summary>
    /// Uses the same element type as S2CBattleAlliances, so each entry here has all ten alliance
    /// fields with the same tags.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CBattleAlliance> _battleAlliances = new global::System.Collections.Generic.List<S2CBattleAlliance>();
    [global::ProtoBuf.ProtoMember(2, Name=@"battleAlliances", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CBattleAlliance> battleAlliances
    {
      get { return _battleAlliances; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
