/*
 * Protobuf-net contract for S2CRoleWish, which wraps a single repeated field of S2CWishInfo
 * messages.
 */
namespace net_pb {
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CRoleWish")]
  public class S2CRoleWish : IExtensible {
    public S2CRoleWish() {
    }

    /// <summary>
    /// Each S2CWishInfo decodes as its own nested message and is appended here. An empty list
    /// encodes to zero bytes, so an empty S2CRoleWish is an empty message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::net_pb.S2CWishInfo> _info = new global::System.Collections.Generic.List<global::net_pb.S2CWishInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::net_pb.S2CWishInfo> info {
      get { return _info; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
