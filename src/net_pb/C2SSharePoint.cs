/*
 * Request message with a PBPoint position, an int type, a value string, an int level and an
 * allianceName string under protobuf-net tags 1 to 5. The point is a nested message, the ints are
 * varints and the strings are length-prefixed.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SSharePoint")]
  public partial class C2SSharePoint : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null by default and then not written, so the receiver gets a null point unless the sender
    /// set one.
    /// </summary>
    private PBPoint _point = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint point
    {
      get { return _point; }
      set { _point = value; }
    }

    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Held as a string even though the fields around it are numbers. Whatever text the caller
    /// supplies is sent as is, and an empty string is not written.
    /// </summary>
    private string _value = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string value
    {
      get { return _value; }
      set { _value = value; }
    }

    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    /// <summary>
    /// Empty by default like value, so a message without an alliance name decodes with allianceName
    /// empty, never null.
    /// </summary>
    private string _allianceName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceName
    {
      get { return _allianceName; }
      set { _allianceName = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
