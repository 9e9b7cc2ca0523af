/*
 * Request message with a single int skinId as protobuf-net field 1, sent as a varint and dropped
 * when 0, in which case the receiver also reads 0. A skinId of 1 is the bytes 8 and 1.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SShipSkinBuy")]
  public partial class C2SShipSkinBuy : global::ProtoBuf.IExtensible
  {
    private int _skinId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"skinId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int skinId
    {
      get { return _skinId; }
      set { _skinId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
