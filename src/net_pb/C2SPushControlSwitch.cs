/*
 * Request message with an int id, an int state and a bool isAll under protobuf-net tags 1 to 3,
 * all written as varints.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SPushControlSwitch")]
  public partial class C2SPushControlSwitch : global::ProtoBuf.IExtensible
  {
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// Like id, a state of 0 equals the default and is never written.
    /// </summary>
    private int _state;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }

    /// <summary>
    /// The bool travels as a varint of 0 or 1 under tag 3 (tag byte 24). False matches the default
    /// and is omitted, so a missing isAll reads as false.
    /// </summary>
    private bool _isAll;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isAll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool isAll
    {
      get { return _isAll; }
      set { _isAll = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
