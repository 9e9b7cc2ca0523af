/*
 * A protobuf-net message wrapping one repeated field, a list of nested PBWorldBoss messages under
 * tag 1.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAllWorldBoss")]
  public partial class PBAllWorldBoss : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The list is never null. Decoding appends each tag-1 entry in wire order, and an empty list
    /// encodes as zero bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBWorldBoss> _worldBosses = new global::System.Collections.Generic.List<PBWorldBoss>();
    [global::ProtoBuf.ProtoMember(1, Name=@"worldBosses", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBWorldBoss> worldBosses
    {
      get { return _worldBosses; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
