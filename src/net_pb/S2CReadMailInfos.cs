/*
 * Wraps a list of 64-bit ids in one message, decoded into the read-only list the getter exposes.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CReadMailInfos")]
  public partial class S2CReadMailInfos : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<long> _id = new global::System.Collections.Generic.List<long>();
    /// <summary>
    /// Each id goes out as its own tag-1 varint. An empty list writes nothing, so an empty message
    /// decodes to an empty list, not null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> id
    {
      get { return _id; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
