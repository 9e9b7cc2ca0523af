/*
 * Sends a battleTimeId together with a list of member ids as bare longs, unlike
 * S2CBattleConfirmMembers, which sends an id, a name and a power for each member.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CBattleSetMembers")]
  public partial class S2CBattleSetMembers : global::ProtoBuf.IExtensible
  {
    public S2CBattleSetMembers() {}

    private int _battleTimeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battleTimeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battleTimeId
    {
      get { return _battleTimeId; }
      set { _battleTimeId = value; }
    }
  
    /// <summary>
    /// Without IsPacked, each id gets its own tag and varint. For example, the ids 5, 7 and 9 take
    /// one tag byte and one value byte each, six bytes in all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<long> _members = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(2, Name=@"members", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> members
    {
      get { return _members; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
