/*
 * Represents a string map as a repeated list of PBStringKeyValue entries under tag 1.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBStringMap")]
  public partial class PBStringMap : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Nothing here enforces unique keys, so duplicate keys arrive as separate entries in wire
    /// order. A consumer that builds a dictionary from them has to pick which entry wins.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBStringKeyValue> _entry = new global::System.Collections.Generic.List<PBStringKeyValue>();
    [global::ProtoBuf.ProtoMember(1, Name=@"entry", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBStringKeyValue> entry
    {
      get { return _entry; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
