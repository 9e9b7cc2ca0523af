/*
 * Protobuf-net message that stands for a map as a repeated PBIntKeyValue list at tag 1, not as a
 * dictionary.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBIntMap")]
  public partial class PBIntMap : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Lookups are left to callers; entries keep list order, duplicate keys are kept, and
    /// deserialization appends to existing entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _entry = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(1, Name=@"entry", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> entry
    {
      get { return _entry; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
