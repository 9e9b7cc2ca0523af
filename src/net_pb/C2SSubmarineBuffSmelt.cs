/*
 * Request message with one int submarineProduceId and a repeated list of int buffDataIds under
 * protobuf-net tags 1 and 2.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SSubmarineBuffSmelt")]
  public partial class C2SSubmarineBuffSmelt : global::ProtoBuf.IExtensible
  {
    private int _submarineProduceId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"submarineProduceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int submarineProduceId
    {
      get { return _submarineProduceId; }
      set { _submarineProduceId = value; }
    }

    /// <summary>
    /// Getter-only list created with the object: callers add ids and decoding appends to it. Each
    /// id is written as its own tag-2 varint, so ids 4 and 7 become the bytes 16, 4, 16, 7. An
    /// empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _buffDataIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"buffDataIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> buffDataIds
    {
      get { return _buffDataIds; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
