/*
 * Request message with the ints airCraftProduceId, submarineProduceId and pos under protobuf-net
 * tags 1 to 3, all varints omitted when 0.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SSubmarineTakeOn")]
  public partial class C2SSubmarineTakeOn : global::ProtoBuf.IExtensible
  {
    private int _airCraftProduceId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"airCraftProduceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int airCraftProduceId
    {
      get { return _airCraftProduceId; }
      set { _airCraftProduceId = value; }
    }

    /// <summary>
    /// Uses tag 2 here, while C2SSubmarineBuffSmelt puts submarineProduceId at tag 1. The tag comes
    /// from each message, not from the field name.
    /// </summary>
    private int _submarineProduceId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"submarineProduceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int submarineProduceId
    {
      get { return _submarineProduceId; }
      set { _submarineProduceId = value; }
    }

    /// <summary>
    /// A pos of 0 is not written but still decodes as 0. A negative pos is accepted and encoded as
    /// a ten-byte varint.
    /// </summary>
    private int _pos;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pos
    {
      get { return _pos; }
      set { _pos = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
