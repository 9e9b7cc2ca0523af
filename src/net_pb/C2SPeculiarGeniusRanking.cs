/*
 * Requests one page of the peculiar genius ranking, with page and pageCount as optional varint
 * ints under tags 1 and 2.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SPeculiarGeniusRanking")]
  public partial class C2SPeculiarGeniusRanking : global::ProtoBuf.IExtensible
  {
    private int _page;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int page
    {
      get { return _page; }
      set { _page = value; }
    }

    /// <summary>
    /// Both fields default to 0 and are then left out, so a request for page 0 with pageCount 0
    /// encodes to an empty body.
    /// </summary>
    private int _pageCount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pageCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pageCount
    {
      get { return _pageCount; }
      set { _pageCount = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
