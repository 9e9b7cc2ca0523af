/*
 * Request of five optional varint fields: role_id and user_id are longs at tags 1 and 4, and
 * queue_type, index and opt_type are ints at tags 2, 3 and 5. protobuf-net writes them in tag
 * order and omits any left at 0. Receivers therefore see 0 both for unset fields and for
 * explicitly zero ones.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SAllianceHelpTime")]
  public partial class C2SAllianceHelpTime : global::ProtoBuf.IExtensible
  {
    private long _role_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }

    private int _queue_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"queue_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int queue_type
    {
      get { return _queue_type; }
      set { _queue_type = value; }
    }

    /// <summary>
    /// An index of 0 is never sent, so the receiving side obtains it only through the default.
    /// </summary>
    private int _index;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }

    /// <summary>
    /// The long is encoded as a varint of its two's-complement bits. For example, 1000 (0x3E8)
    /// takes the two bytes 0xE8 0x07.
    /// </summary>
    private long _user_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }

    /// <summary>
    /// opt_type is at tag 5 here but at tag 1 in C2SAllianceOperate. A shared name does not mean a
    /// shared wire position across messages.
    /// </summary>
    private int _opt_type;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"opt_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
