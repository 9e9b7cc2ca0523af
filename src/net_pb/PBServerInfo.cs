/*
 * Carries one server entry as a protobuf message under tags 1 to 4: a numeric id, a display name,
 * a recommend flag and a state, each of them optional. Zero ints and empty strings match their
 * DefaultValue, so they are left off the wire. A reader that finds a field absent gets the same
 * default back, so zero and absent look alike.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBServerInfo")]
  public partial class PBServerInfo : global::ProtoBuf.IExtensible
  {
    private int _server_id;
    /// <summary>
    /// TwosComplement writes a plain varint. An id of 5 becomes the tag byte (1&lt;&lt;3)|0 = 8
    /// followed by the single byte 0x05, while a negative id takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int server_id
    {
      get { return _server_id; }
      set { _server_id = value; }
    }

    private string _server_name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"server_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string server_name
    {
      get { return _server_name; }
      set { _server_name = value; }
    }

    private int _is_recommend;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_recommend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int is_recommend
    {
      get { return _is_recommend; }
      set { _is_recommend = value; }
    }

    private int _state;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }

    /// <summary>
    /// Fields with tags this class does not declare are kept in this extension object instead of
    /// being dropped. They survive being read and written again unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
