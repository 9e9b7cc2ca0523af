/*
 * Carries queue_index, queue_type and queue_param as three optional varint ints. Reading assigns
 * each property through its setter, and a field absent from the input keeps its value of 0.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SBuyFinshTimeQueue")]
  public partial class C2SBuyFinshTimeQueue : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// An index of 0 equals the default and is not written, so the receiver cannot tell a sent 0
    /// from a missing field.
    /// </summary>
    private int _queue_index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"queue_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int queue_index
    {
      get { return _queue_index; }
      set { _queue_index = value; }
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
    /// Field 3, key byte 0x18. As with the other fields, a negative value is sign-extended to 64
    /// bits and encoded in ten bytes.
    /// </summary>
    private int _queue_param;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"queue_param", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int queue_param
    {
      get { return _queue_param; }
      set { _queue_param = value; }
    }

    /// <summary>
    /// Stores undeclared fields met during deserialization so they are written back out, and it is
    /// allocated only on first need.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
