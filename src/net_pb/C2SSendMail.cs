/*
 * Request message with an int type, a 64-bit receviceId, and title and content strings under
 * protobuf-net tags 1 to 4. Numbers go as varints and strings as length-prefixed UTF-8.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SSendMail")]
  public partial class C2SSendMail : global::ProtoBuf.IExtensible
  {
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    private long _receviceId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"receviceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long receviceId
    {
      get { return _receviceId; }
      set { _receviceId = value; }
    }

    /// <summary>
    /// Starts as an empty string, so a missing title decodes as empty rather than null. An empty
    /// title equals the default and is not written.
    /// </summary>
    private string _title = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }

    /// <summary>
    /// No length limit is applied here. The whole string is sent with its byte length as a varint
    /// prefix, so a 200-byte content costs two length bytes.
    /// </summary>
    private string _content = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
