/*
 * Wraps a list of PBMarchInfo at tag 1, each entry its own length-delimited submessage.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CMarches")]
  public partial class S2CMarches : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Created at construction and get-only, so decoding fills this exact list; an empty list
    /// writes no bytes and decodes back as empty, never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBMarchInfo> _marches = new global::System.Collections.Generic.List<PBMarchInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"marches", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBMarchInfo> marches
    {
      get { return _marches; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
