/*
 * Holds one int, battleTimeId, at tag 1. This is the same wire layout as S2CBattleCancleSignUp, so
 * the bytes alone cannot tell the two messages apart, and the receiver must already know which
 * type to decode.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CBattleSignUp")]
  public partial class S2CBattleSignUp : global::ProtoBuf.IExtensible
  {
    public S2CBattleSignUp() {}

    /// <summary>
    /// Because this is the only field, a battleTimeId of 0 makes the whole message encode to zero
    /// bytes.
    /// </summary>
    private int _battleTimeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battleTimeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battleTimeId
    {
      get { return _battleTimeId; }
      set { _battleTimeId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
