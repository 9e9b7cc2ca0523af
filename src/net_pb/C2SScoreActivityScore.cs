/*
 * Request message with one int promotePayId as varint field 1. An id of 5 encodes as the two bytes
 * 8 and 5, and an id of 0 encodes as nothing at all.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SScoreActivityScore")]
  public partial class C2SScoreActivityScore : global::ProtoBuf.IExtensible
  {
    private int _promotePayId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"promotePayId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int promotePayId
    {
      get { return _promotePayId; }
      set { _promotePayId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
