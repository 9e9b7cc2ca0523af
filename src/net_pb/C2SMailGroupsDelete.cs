/*
 * Sends a type int under tag 1 and a repeated list of PBIntLongKeyValue entries under tag 2. Each
 * entry is written as its own length-prefixed sub-message.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SMailGroupsDelete")]
  public partial class C2SMailGroupsDelete : global::ProtoBuf.IExtensible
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
    /// The list is readonly and created with the object. protobuf-net appends decoded entries to it
    /// in order, duplicates included. An empty list writes nothing, so callers add entries rather
    /// than assign a new list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntLongKeyValue> _entry = new global::System.Collections.Generic.List<PBIntLongKeyValue>();
    [global::ProtoBuf.ProtoMember(2, Name=@"entry", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntLongKeyValue> entry
    {
      get { return _entry; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
