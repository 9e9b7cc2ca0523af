/*
 * Message with one int, produceId, at tag 1. protobuf-net maps the property through its attributes
 * and keeps incoming fields it does not recognise in extensionObject.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SAirCraftCarrierProfile")]
  public partial class C2SAirCraftCarrierProfile : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// With produceId = 5 the encoding is key byte 8 followed by 5. With 0, nothing is written.
    /// </summary>
    private int _produceId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"produceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int produceId
    {
      get { return _produceId; }
      set { _produceId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
