/*
 * Pairs a battleTimeId at tag 1 with a list of S2CBattleConfirmMember at tag 2. Each member is
 * written under tag 2 as its own length-delimited submessage, in list order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CBattleConfirmMembers")]
  public partial class S2CBattleConfirmMembers : global::ProtoBuf.IExtensible
  {
    public S2CBattleConfirmMembers() {}

    private int _battleTimeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battleTimeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battleTimeId
    {
      get { return _battleTimeId; }
      set { _battleTimeId = value; }
    }
  
    /// <summary>
    /// Get-only, so protobuf-net fills this same list instance. Merging into an object that already
    /// holds members puts the new members after the old ones.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CBattleConfirmMember> _members = new global::System.Collections.Generic.List<S2CBattleConfirmMember>();
    [global::ProtoBuf.ProtoMember(2, Name=@"members", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CBattleConfirmMember> members
    {
      get { return _members; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
