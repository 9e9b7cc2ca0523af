/*
 * Request message with five int fields, speed_type, queue_type, queue_index, item_id and item_num,
 * under protobuf-net tags 1 to 5. Here queue_type and queue_index sit at tags 2 and 3, while
 * C2SPushToPass uses 1 and 2 for the same names, so the two messages are not interchangeable on
 * the wire.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SSpeedUpTimeQueue")]
  public partial class C2SSpeedUpTimeQueue : global::ProtoBuf.IExtensible
  {
    private int _speed_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"speed_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int speed_type
    {
      get { return _speed_type; }
      set { _speed_type = value; }
    }

    private int _queue_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"queue_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int queue_type
    {
      get { return _queue_type; }
      set { _queue_type = value; }
    }

    private int _queue_index;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"queue_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int queue_index
    {
      get { return _queue_index; }
      set { _queue_index = value; }
    }

    /// <summary>
    /// Only fields that differ from 0 are written, so with item_id and item_num both 0 the message
    /// carries just the first three fields.
    /// </summary>
    private int _item_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }

    /// <summary>
    /// Tag 5 gives the tag byte 40, so an item_num of 10 is encoded as the bytes 40 and 10.
    /// </summary>
    private int _item_num;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"item_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int item_num
    {
      get { return _item_num; }
      set { _item_num = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
