/*
 * Boxes a single string under tag 1 so it can be sent as a standalone protobuf message.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBString")]
  public partial class PBString : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Starts as empty rather than null. An empty value equals the DefaultValue and is not
    /// serialized, so a message with no field 1 reads back as empty.
    /// </summary>
    private string _value = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string value
    {
      get { return _value; }
      set { _value = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
