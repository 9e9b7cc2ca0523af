/*
 * A protobuf-net message holding an int id and a repeated list of nested
 * C2SFormationWarshipArrange messages under tag 2.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SWarshipArrange")]
  public partial class C2SWarshipArrange : global::ProtoBuf.IExtensible
  {
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// The list is read-only and created up front, so it is never null. Decoding appends to it
    /// rather than replacing it. Each element is written as its own tag-2 entry, so an empty list
    /// writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<C2SFormationWarshipArrange> _warshipId = new global::System.Collections.Generic.List<C2SFormationWarshipArrange>();
    [global::ProtoBuf.ProtoMember(2, Name=@"warshipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<C2SFormationWarshipArrange> warshipId
    {
      get { return _warshipId; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
