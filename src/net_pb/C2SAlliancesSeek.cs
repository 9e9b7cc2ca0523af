/*
 * Search request with a search type, two boolean filters, a page number and a name fragment at
 * protobuf tags 1 to 5. protobuf-net skips each field equal to its default (0, false or empty). A
 * request with every filter off and page 0 is therefore an empty message.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SAlliancesSeek")]
  public partial class C2SAlliancesSeek : global::ProtoBuf.IExtensible
  {
    private int _searchType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"searchType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int searchType
    {
      get { return _searchType; }
      set { _searchType = value; }
    }

    /// <summary>
    /// Booleans encode as a varint 0 or 1. Only true is written, as key 16 followed by 1.
    /// </summary>
    private bool _excludeFullMember;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"excludeFullMember", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool excludeFullMember
    {
      get { return _excludeFullMember; }
      set { _excludeFullMember = value; }
    }

    /// <summary>
    /// Defaults to false, so omitting the field and sending false decode identically.
    /// </summary>
    private bool _excludeDiffLanguage;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"excludeDiffLanguage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool excludeDiffLanguage
    {
      get { return _excludeDiffLanguage; }
      set { _excludeDiffLanguage = value; }
    }

    /// <summary>
    /// Same zero-omission rule as the int above: page 0 cannot be told apart from no page.
    /// </summary>
    private int _page;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int page
    {
      get { return _page; }
      set { _page = value; }
    }

    /// <summary>
    /// An empty nameLike is skipped entirely. A non-empty one is sent as UTF-8 under key 42.
    /// </summary>
    private string _nameLike = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"nameLike", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string nameLike
    {
      get { return _nameLike; }
      set { _nameLike = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
