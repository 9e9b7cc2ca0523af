/*
 * Request message with a 64-bit userId and roleId, a roleNname string and an int title under
 * protobuf-net tags 1 to 4.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SSetTitle")]
  public partial class C2SSetTitle : global::ProtoBuf.IExtensible
  {
    private long _userId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long userId
    {
      get { return _userId; }
      set { _userId = value; }
    }

    /// <summary>
    /// Both ids are signed 64-bit varints, so an id of 2^28 or more takes at least five bytes and a
    /// negative id always takes ten.
    /// </summary>
    private long _roleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }

    /// <summary>
    /// Initialized to an empty string, so an unset name decodes as empty rather than null and is
    /// skipped when encoding.
    /// </summary>
    private string _roleNname = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleNname", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleNname
    {
      get { return _roleNname; }
      set { _roleNname = value; }
    }

    /// <summary>
    /// Here title is a number, unlike the string title in C2SSendMail. It is a varint under tag 4
    /// and is omitted when 0.
    /// </summary>
    private int _title;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int title
    {
      get { return _title; }
      set { _title = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
