/*
 * Protobuf-net message that wraps one optional bool at tag 1.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBBoolean")]
  public partial class PBBoolean : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// true is written as key 0x08 followed by varint 1; false equals DefaultValue and is not
    /// written, so an empty message reads back as false.
    /// </summary>
    private bool _value;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool value
    {
      get { return _value; }
      set { _value = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
