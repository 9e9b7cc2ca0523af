/*
 * Holds six strings, four ints and a repeated S2CCDNLanguage list at tags 1 through 11. Strings
 * start empty and ints at zero, and those defaults are what protobuf-net leaves off the wire, so
 * an absent field and a default one decode alike. Tag numbers, not declaration order, fix the wire
 * layout: iosDir is tag 11 though it is declared after isExamineVersion, and changing any tag
 * number makes previously encoded data decode into the wrong property.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CCDNVersion")]
  public partial class S2CCDNVersion : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Starts as the empty string so the getter is non-null on a fresh object; an empty value is
    /// not sent.
    /// </summary>
    private string _mustVersion = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mustVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mustVersion
    {
      get { return _mustVersion; }
      set { _mustVersion = value; }
    }

    private string _canVersion = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"canVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string canVersion
    {
      get { return _canVersion; }
      set { _canVersion = value; }
    }

    /// <summary>
    /// Varint under tag 3, key byte 0x18; 0 matches the DefaultValue and is not sent.
    /// </summary>
    private int _hintCount;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"hintCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hintCount
    {
      get { return _hintCount; }
      set { _hintCount = value; }
    }

    private int _upGradeType;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"upGradeType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int upGradeType
    {
      get { return _upGradeType; }
      set { _upGradeType = value; }
    }

    /// <summary>
    /// Length-delimited UTF-8 string under tag 5: for example "ab" goes out as 0x2A 0x02 0x61 0x62,
    /// key, length, then the bytes.
    /// </summary>
    private string _androidDir = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"androidDir", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string androidDir
    {
      get { return _androidDir; }
      set { _androidDir = value; }
    }

    private string _androidInfo = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"androidInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string androidInfo
    {
      get { return _androidInfo; }
      set { _androidInfo = value; }
    }

    private string _iosInfo = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"iosInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string iosInfo
    {
      get { return _iosInfo; }
      set { _iosInfo = value; }
    }

    /// <summary>
    /// Tag 8, each S2CCDNLanguage written as its own length-delimited entry; list order is kept on
    /// decode, and the list is appended to rather than cleared.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CCDNLanguage> _languages = new global::System.Collections.Generic.List<S2CCDNLanguage>();
    [global::ProtoBuf.ProtoMember(8, Name=@"languages", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CCDNLanguage> languages
    {
      get { return _languages; }
    }

    private int _platform;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"platform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int platform
    {
      get { return _platform; }
      set { _platform = value; }
    }

    /// <summary>
    /// An int, not a bool, so any value, including ones other than 0 and 1, passes through
    /// unchanged; only 0 is left unwritten.
    /// </summary>
    private int _isExamineVersion;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"isExamineVersion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int isExamineVersion
    {
      get { return _isExamineVersion; }
      set { _isExamineVersion = value; }
    }

    /// <summary>
    /// Tag 11 still fits in a single key byte, 0x5A, since every tag up to 15 does.
    /// </summary>
    private string _iosDir = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"iosDir", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string iosDir
    {
      get { return _iosDir; }
      set { _iosDir = value; }
    }

    /// <summary>
    /// Keeps tags received but not declared here, so they are written back out if this object is
    /// encoded again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
