/*
 * A protobuf-net message with two numeric fields (int textType and long textId) and two language
 * strings, under tags 1 to 4. Numeric zero and the empty string match the declared defaults and
 * are skipped on write, so an unset sourceLang reaches the receiver as the empty string.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2STranslateText")]
  public partial class C2STranslateText : global::ProtoBuf.IExtensible
  {
    private int _textType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"textType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int textType
    {
      get { return _textType; }
      set { _textType = value; }
    }

    /// <summary>
    /// This field is a long rather than an int, so its varint may run to ten bytes. For example,
    /// 300 encodes as 10 AC 02, which is the key followed by two value bytes.
    /// </summary>
    private long _textId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"textId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long textId
    {
      get { return _textId; }
      set { _textId = value; }
    }

    /// <summary>
    /// The strings are length-prefixed UTF-8, written under tag 3 (key 0x1A) and tag 4 (key 0x22).
    /// </summary>
    private string _sourceLang = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sourceLang", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string sourceLang
    {
      get { return _sourceLang; }
      set { _sourceLang = value; }
    }

    private string _targetLang = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"targetLang", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string targetLang
    {
      get { return _targetLang; }
      set { _targetLang = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
