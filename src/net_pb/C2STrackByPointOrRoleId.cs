/*
 * A protobuf-net message carrying an int type, an optional PBPoint and a long roleId. Nothing in
 * the class links type to which of the other two fields is set, so both may be sent together, or
 * neither.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2STrackByPointOrRoleId")]
  public partial class C2STrackByPointOrRoleId : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The value 0 equals the default and is not written, so a receiver cannot tell an explicit 0
    /// from an absent type.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    private PBPoint _point = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint point
    {
      get { return _point; }
      set { _point = value; }
    }

    /// <summary>
    /// Uses tag 3 with varint encoding, so its key byte is 0x18. Like any long, a negative or very
    /// large id can take up to ten bytes.
    /// </summary>
    private long _roleId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
