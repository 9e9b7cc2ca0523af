/*
 * Sends three strings, name, tag and symbol, as protobuf tags 1 to 3. Each is written
 * length-prefixed in UTF-8 and skipped when empty.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SAllianceCreate")]
  public partial class C2SAllianceCreate : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A fresh instance, or one decoded without this field, returns an empty string rather than
    /// null. Assigning null afterwards is allowed, and such a value is not written.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    /// <summary>
    /// With tag set to "AB", the bytes are key 18, length 2, then the two characters.
    /// </summary>
    private string _tag = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tag
    {
      get { return _tag; }
      set { _tag = value; }
    }

    private string _symbol = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string symbol
    {
      get { return _symbol; }
      set { _symbol = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
