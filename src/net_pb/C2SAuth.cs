/*
 * Carries user and role ids, a token and code, a server id, and a long run of device, OS, display,
 * package and version strings, plus a nested PBIpInfo, at protobuf tags 1 to 26. Every member is
 * optional: protobuf-net writes a field only when it differs from its default. A partly filled
 * instance yields a short message, and the receiver reads 0, empty or null for the rest. Strings
 * start out empty rather than null, so reading a field absent from the wire still returns a usable
 * value.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SAuth")]
  public partial class C2SAuth : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// user_id and role_id are separate longs at tags 1 and 6. Each is dropped from the encoding
    /// when 0.
    /// </summary>
    private long _user_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }

    /// <summary>
    /// To this class, token, code and other_id are plain strings. It neither trims nor validates
    /// them.
    /// </summary>
    private string _token = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string token
    {
      get { return _token; }
      set { _token = value; }
    }

    private string _code = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string code
    {
      get { return _code; }
      set { _code = value; }
    }

    private string _other_id = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"other_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string other_id
    {
      get { return _other_id; }
      set { _other_id = value; }
    }

    /// <summary>
    /// server_id at tag 5 is an int, while role_id is a long, so the two cannot hold the same range
    /// of values.
    /// </summary>
    private int _server_id;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int server_id
    {
      get { return _server_id; }
      set { _server_id = value; }
    }

    private long _role_id;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }

    /// <summary>
    /// devicecode and devicecode2 are independent fields at tags 7 and 8. Filling only one sends
    /// only that one.
    /// </summary>
    private string _devicecode = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"devicecode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string devicecode
    {
      get { return _devicecode; }
      set { _devicecode = value; }
    }

    private string _devicecode2 = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"devicecode2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string devicecode2
    {
      get { return _devicecode2; }
      set { _devicecode2 = value; }
    }

    private string _deviceType = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"deviceType", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string deviceType
    {
      get { return _deviceType; }
      set { _deviceType = value; }
    }

    private string _deviceToken = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"deviceToken", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string deviceToken
    {
      get { return _deviceToken; }
      set { _deviceToken = value; }
    }

    /// <summary>
    /// auth_type, channel and os are ints. A value of 0 for any of them is never transmitted.
    /// </summary>
    private int _auth_type;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"auth_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int auth_type
    {
      get { return _auth_type; }
      set { _auth_type = value; }
    }

    private int _channel;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int channel
    {
      get { return _channel; }
      set { _channel = value; }
    }

    private string _language = "";
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language
    {
      get { return _language; }
      set { _language = value; }
    }

    private int _os;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"os", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int os
    {
      get { return _os; }
      set { _os = value; }
    }

    private string _device_name = "";
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"device_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string device_name
    {
      get { return _device_name; }
      set { _device_name = value; }
    }

    /// <summary>
    /// From os_name at tag 16 onwards, each key needs two varint bytes, because (16 &lt;&lt; 3) | 2
    /// = 130 exceeds 127.
    /// </summary>
    private string _os_name = "";
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"os_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string os_name
    {
      get { return _os_name; }
      set { _os_name = value; }
    }

    private string _os_version = "";
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"os_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string os_version
    {
      get { return _os_version; }
      set { _os_version = value; }
    }

    /// <summary>
    /// Only the tag, 18, goes on the wire. The Name value in the attribute is not part of the
    /// binary encoding.
    /// </summary>
    private string _counrtry = "";
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"counrtry", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string counrtry
    {
      get { return _counrtry; }
      set { _counrtry = value; }
    }

    private string _cv_no = "";
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"cv_no", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string cv_no
    {
      get { return _cv_no; }
      set { _cv_no = value; }
    }

    private string _screen_density = "";
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"screen_density", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string screen_density
    {
      get { return _screen_density; }
      set { _screen_density = value; }
    }

    /// <summary>
    /// Display width and height travel as strings, not ints, so any number formatting is up to the
    /// caller. For example, "1080" costs two key bytes, one length byte and four characters.
    /// </summary>
    private string _display_width = "";
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"display_width", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string display_width
    {
      get { return _display_width; }
      set { _display_width = value; }
    }

    private string _display_height = "";
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"display_height", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string display_height
    {
      get { return _display_height; }
      set { _display_height = value; }
    }

    private string _package_name = "";
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"package_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string package_name
    {
      get { return _package_name; }
      set { _package_name = value; }
    }

    private string _c_version = "";
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"c_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string c_version
    {
      get { return _c_version; }
      set { _c_version = value; }
    }

    /// <summary>
    /// subpackage is the only int among the trailing fields. Like the others, it is omitted at 0.
    /// </summary>
    private int _subpackage;
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"subpackage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int subpackage
    {
      get { return _subpackage; }
      set { _subpackage = value; }
    }

    /// <summary>
    /// Nested PBIpInfo at tag 26, with key (26 &lt;&lt; 3) | 2 = 210 written in two bytes. It is
    /// left null unless set, and null is not written.
    /// </summary>
    private PBIpInfo _ipInfo = null;
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"ipInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBIpInfo ipInfo
    {
      get { return _ipInfo; }
      set { _ipInfo = value; }
    }

    /// <summary>
    /// Populated only with fields whose tags this contract does not list, such as one arriving with
    /// tag 27.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
