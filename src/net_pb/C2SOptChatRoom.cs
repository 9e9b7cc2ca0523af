/*
 * Performs an operation on a chat room, giving the room by long chatRoom_id, the operation kind by
 * int opt_type, and a long opt_role. Each is an optional varint field, skipped when zero.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SOptChatRoom")]
  public partial class C2SOptChatRoom : global::ProtoBuf.IExtensible
  {
    private long _chatRoom_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chatRoom_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long chatRoom_id
    {
      get { return _chatRoom_id; }
      set { _chatRoom_id = value; }
    }

    private int _opt_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"opt_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opt_type
    {
      get { return _opt_type; }
      set { _opt_type = value; }
    }

    /// <summary>
    /// A long here encodes like the int fields but keeps the full 64-bit range, so values above
    /// int.MaxValue survive the round trip; 0 is still omitted.
    /// </summary>
    private long _opt_role;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"opt_role", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long opt_role
    {
      get { return _opt_role; }
      set { _opt_role = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
