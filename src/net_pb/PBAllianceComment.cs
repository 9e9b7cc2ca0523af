/*
 * A protobuf-net message of seven optional fields: five strings (tags 1, 3, 4, 5 and 6), a long
 * save_alliance_id at tag 2 and an int create_time at tag 7. Each member carries a DefaultValue,
 * so empty strings and zero numbers are skipped when writing and come back as those defaults when
 * reading. The class performs no validation or cross-field checks, so a nonzero save_alliance_id
 * may arrive with an empty save_alliance_tag.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAllianceComment")]
  public partial class PBAllianceComment : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The strings are length-prefixed UTF-8. Initialising them to the empty string keeps the
    /// getters non-null on a freshly built or decoded message.
    /// </summary>
    private string _avatar = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string avatar
    {
      get { return _avatar; }
      set { _avatar = value; }
    }

    /// <summary>
    /// A long varint at tag 2 (key 0x10). A negative id takes ten bytes.
    /// </summary>
    private long _save_alliance_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"save_alliance_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long save_alliance_id
    {
      get { return _save_alliance_id; }
      set { _save_alliance_id = value; }
    }

    private string _save_alliance_tag = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"save_alliance_tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string save_alliance_tag
    {
      get { return _save_alliance_tag; }
      set { _save_alliance_tag = value; }
    }

    private string _save_alliance_name = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"save_alliance_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string save_alliance_name
    {
      get { return _save_alliance_name; }
      set { _save_alliance_name = value; }
    }

    private string _save_role_name = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"save_role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string save_role_name
    {
      get { return _save_role_name; }
      set { _save_role_name = value; }
    }

    /// <summary>
    /// message has no length limit here. Its full text is written as one length-delimited field
    /// under tag 6.
    /// </summary>
    private string _message = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string message
    {
      get { return _message; }
      set { _message = value; }
    }

    /// <summary>
    /// This is an int, not a long, so only values in the 32-bit signed range fit. The class does
    /// not fix the unit of the value.
    /// </summary>
    private int _create_time;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"create_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int create_time
    {
      get { return _create_time; }
      set { _create_time = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
