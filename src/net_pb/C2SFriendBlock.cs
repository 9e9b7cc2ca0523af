/*
 * Carries roleId, name, allianceTag, avatar and power under tags 1 to 5 as one protobuf message.
 * Strings start empty and numbers at zero. protobuf-net writes only the members that differ from
 * those defaults, so a request with just a roleId is a few bytes long.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SFriendBlock")]
  public partial class C2SFriendBlock : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// roleId is a long, so ids beyond the int range travel intact as a 64-bit varint.
    /// </summary>
    private long _roleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }

    /// <summary>
    /// Strings go out as length-prefixed UTF-8. An empty string equals the DefaultValue and is
    /// skipped. A null is also left off the wire, so on the reading side the field stays the
    /// initial empty string, never null.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    private string _allianceTag = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceTag
    {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }

    private string _avatar = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string avatar
    {
      get { return _avatar; }
      set { _avatar = value; }
    }

    /// <summary>
    /// Unlike roleId, power is a 32-bit int, so values are limited to the int range.
    /// </summary>
    private int _power;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int power
    {
      get { return _power; }
      set { _power = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
