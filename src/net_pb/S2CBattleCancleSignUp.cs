/*
 * Carries only battleTimeId, at tag 1, as a protobuf-net message. A value of 0 is not written and
 * reads back as 0 because 0 is the declared default.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CBattleCancleSignUp")]
  public partial class S2CBattleCancleSignUp : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Needed by protobuf-net to create the object during decoding.
    /// </summary>
    public S2CBattleCancleSignUp() {}

    /// <summary>
    /// Starts at 0, which is also the value a reader gets when the field is absent.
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
