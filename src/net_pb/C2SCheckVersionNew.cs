/*
 * Carries seven optional fields: version, device_code, device_code2 and last_login_server as UTF-8
 * strings, and channel, platform and subpackage as varint ints. Strings default to empty and ints
 * to 0, and a field at its default is omitted, so a reader fills only what the sender set. Reading
 * a message with no fields leaves every string empty rather than null.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SCheckVersionNew")]
  public partial class C2SCheckVersionNew : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Field 1, key 0x0A. A five-character ASCII version takes seven bytes: the key, a length byte
    /// 0x05 and the five characters.
    /// </summary>
    private string _version = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string version
    {
      get { return _version; }
      set { _version = value; }
    }

    /// <summary>
    /// channel and platform are fields 2 and 3, and a value of 0 cannot be distinguished from an
    /// unsent field.
    /// </summary>
    private int _channel;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int channel
    {
      get { return _channel; }
      set { _channel = value; }
    }

    private int _platform;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"platform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int platform
    {
      get { return _platform; }
      set { _platform = value; }
    }

    /// <summary>
    /// device_code and device_code2 are independent fields 4 and 5. Either one may be empty, and it
    /// is then not written.
    /// </summary>
    private string _device_code = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"device_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string device_code
    {
      get { return _device_code; }
      set { _device_code = value; }
    }

    private string _device_code2 = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"device_code2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string device_code2
    {
      get { return _device_code2; }
      set { _device_code2 = value; }
    }

    /// <summary>
    /// Field 6. Like the other strings, it starts as empty, and a null assigned through the setter
    /// is skipped on write.
    /// </summary>
    private string _last_login_server = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"last_login_server", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string last_login_server
    {
      get { return _last_login_server; }
      set { _last_login_server = value; }
    }

    /// <summary>
    /// Field 7, key byte 0x38, and it is omitted when 0.
    /// </summary>
    private int _subpackage;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"subpackage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int subpackage
    {
      get { return _subpackage; }
      set { _subpackage = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
