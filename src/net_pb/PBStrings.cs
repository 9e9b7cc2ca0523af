/*
 * Sends a list of strings as repeated field 1, writing each element with its own tag and length
 * prefix.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBStrings")]
  public partial class PBStrings : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Received strings are appended to this existing list in wire order. An empty list writes
    /// nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _values = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, Name=@"values", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> values
    {
      get { return _values; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
