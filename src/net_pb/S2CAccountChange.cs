/*
 * Carries a result int together with a server name, a role level and a role name, under tags 1 to
 * 4. All four fields are optional and omitted when zero or empty.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAccountChange")]
  public partial class S2CAccountChange : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// result defaults to 0, and a 0 is not written. A message whose result is 0 and one with no
    /// result field therefore look the same to the reader.
    /// </summary>
    private int _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }

    /// <summary>
    /// The three descriptive fields are independent of result, and nothing here clears them when
    /// result is non-zero.
    /// </summary>
    private string _serverName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"serverName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string serverName
    {
      get { return _serverName; }
      set { _serverName = value; }
    }

    private int _roleLevel;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int roleLevel
    {
      get { return _roleLevel; }
      set { _roleLevel = value; }
    }

    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
