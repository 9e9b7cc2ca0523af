/*
 * Carries an int type plus a repeated list of C2SCureTroop entries in wound, and each entry is
 * written as its own length-delimited field 2 in list order.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SCure")]
  public partial class C2SCure : global::ProtoBuf.IExtensible
  {
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// The list is read-only: protobuf-net fills the existing instance by appending one element per
    /// field-2 entry, and callers add items with wound.Add. An empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<C2SCureTroop> _wound = new global::System.Collections.Generic.List<C2SCureTroop>();
    [global::ProtoBuf.ProtoMember(2, Name=@"wound", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<C2SCureTroop> wound
    {
      get { return _wound; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
