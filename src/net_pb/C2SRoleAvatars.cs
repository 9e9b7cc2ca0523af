/*
 * Request message with a showType int, a 64-bit roleId and a repeated list of 64-bit showRoleIds
 * under protobuf-net tags 1, 2 and 3.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SRoleAvatars")]
  public partial class C2SRoleAvatars : global::ProtoBuf.IExtensible
  {
    private int _showType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"showType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int showType
    {
      get { return _showType; }
      set { _showType = value; }
    }

    private long _roleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }

    /// <summary>
    /// Read-only list built at construction: callers add ids with Add, decoding appends to it, and
    /// an empty list is left off the wire. Without IsPacked, each id is written as its own tag-3
    /// varint, so three ids give three tag bytes of 24.
    /// </summary>
    private readonly global::System.Collections.Generic.List<long> _showRoleIds = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(3, Name=@"showRoleIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> showRoleIds
    {
      get { return _showRoleIds; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
