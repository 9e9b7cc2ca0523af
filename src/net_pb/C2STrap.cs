/*
 * A protobuf-net message of three int fields, trap_id, count and opt_type. Each is a varint under
 * tags 1 to 3 and is omitted when it is 0.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2STrap")]
  public partial class C2STrap : global::ProtoBuf.IExtensible
  {
    private int _trap_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"trap_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int trap_id
    {
      get { return _trap_id; }
      set { _trap_id = value; }
    }

    /// <summary>
    /// There is no range check, so count accepts any int, and a negative value is written as a
    /// ten-byte varint under TwosComplement.
    /// </summary>
    private int _count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }

    /// <summary>
    /// opt_type is a plain int with no enum behind it here, so any value passes through unchanged,
    /// and 0 is dropped on write.
    /// </summary>
    private int _opt_type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"opt_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opt_type
    {
      get { return _opt_type; }
      set { _opt_type = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
