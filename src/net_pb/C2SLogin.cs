/*
 * Gathers the fields the client sends at login into one protobuf message. There are three ints
 * (auth_type, channel, os) under tags 1 to 3, strings under tags 4 to 12 and 14 to 18, and a
 * nested PBStringMap under tag 13. protobuf-net writes each member by its tag and skips any that
 * still equals its default, so a login that fills only a few strings gives a short payload.
 * Nothing here checks which fields are set together; that is left to the receiver.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SLogin")]
  public partial class C2SLogin : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// auth_type, channel and os are signed varints that default to zero. Zero is omitted, so the
    /// receiver cannot tell zero from not sent.
    /// </summary>
    private int _auth_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"auth_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int auth_type
    {
      get { return _auth_type; }
      set { _auth_type = value; }
    }

    private int _channel;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int channel
    {
      get { return _channel; }
      set { _channel = value; }
    }

    private int _os;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"os", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int os
    {
      get { return _os; }
      set { _os = value; }
    }

    /// <summary>
    /// Every string field here starts as the empty string, which equals its DefaultValue. An empty
    /// or null value is not written and reads back as empty; non-empty values go out as
    /// length-prefixed UTF-8.
    /// </summary>
    private string _language = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language
    {
      get { return _language; }
      set { _language = value; }
    }

    /// <summary>
    /// Only tag 5 reaches the binary encoding. The Name counrtry matters only where protobuf-net
    /// works by name, so it must match any other side that relies on names.
    /// </summary>
    private string _counrtry = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"counrtry", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string counrtry
    {
      get { return _counrtry; }
      set { _counrtry = value; }
    }

    /// <summary>
    /// devicecode and devicecode2 are separate fields under tags 6 and 7. Either can be sent alone,
    /// and nothing here ties one to the other.
    /// </summary>
    private string _devicecode = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"devicecode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string devicecode
    {
      get { return _devicecode; }
      set { _devicecode = value; }
    }

    private string _devicecode2 = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"devicecode2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string devicecode2
    {
      get { return _devicecode2; }
      set { _devicecode2 = value; }
    }

    /// <summary>
    /// code, udid and gaid follow the same rule as the other strings: they are absent from the
    /// message until a caller sets a non-empty value.
    /// </summary>
    private string _code = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string code
    {
      get { return _code; }
      set { _code = value; }
    }

    private string _udid = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string udid
    {
      get { return _udid; }
      set { _udid = value; }
    }

    private string _gaid = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"gaid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string gaid
    {
      get { return _gaid; }
      set { _gaid = value; }
    }

    private string _lost_login_token = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"lost_login_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string lost_login_token
    {
      get { return _lost_login_token; }
      set { _lost_login_token = value; }
    }

    private string _quick_id = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"quick_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string quick_id
    {
      get { return _quick_id; }
      set { _quick_id = value; }
    }

    /// <summary>
    /// log_info is the only nested message in this type. It defaults to null, and a null map writes
    /// nothing under tag 13 and reads back as null, so readers check it before use. A set map is
    /// written as a length-prefixed PBStringMap.
    /// </summary>
    private PBStringMap _log_info = null;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"log_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBStringMap log_info
    {
      get { return _log_info; }
      set { _log_info = value; }
    }

    /// <summary>
    /// Tags run from 1 to 18 without gaps. A new field needs an unused number; reusing or
    /// renumbering a tag would make old and new peers read it as a different field.
    /// </summary>
    private string _username = "";
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string username
    {
      get { return _username; }
      set { _username = value; }
    }

    /// <summary>
    /// password is a plain string like username. It is written as UTF-8 exactly as assigned, with
    /// no transformation in this type.
    /// </summary>
    private string _password = "";
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string password
    {
      get { return _password; }
      set { _password = value; }
    }

    private string _sid = "";
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string sid
    {
      get { return _sid; }
      set { _sid = value; }
    }

    private string _other_id = "";
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"other_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string other_id
    {
      get { return _other_id; }
      set { _other_id = value; }
    }

    private string _device_type = "";
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"device_type", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string device_type
    {
      get { return _device_type; }
      set { _device_type = value; }
    }

    /// <summary>
    /// Extensible.GetExtensionObject creates this object on demand when createIfMissing is true;
    /// otherwise it may stay null. It holds fields under tags this class does not know, so they
    /// survive a read and rewrite.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
