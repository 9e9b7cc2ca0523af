/*
 * Alliance operation message with an int opt_type and a target role id as varints, three strings,
 * and two nested messages, PBPlayerInfo and PBPoint, at tags 1 to 7. The class only carries values
 * and checks none of them. Any unset field, whether a zero number, an empty string or a null
 * reference, is left out of the encoding.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SAllianceOperate")]
  public partial class C2SAllianceOperate : global::ProtoBuf.IExtensible
  {
    private int _opt_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"opt_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opt_type
    {
      get { return _opt_type; }
      set { _opt_type = value; }
    }

    private long _be_operated_role_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"be_operated_role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long be_operated_role_id
    {
      get { return _be_operated_role_id; }
      set { _be_operated_role_id = value; }
    }

    /// <summary>
    /// extend1 and extend2 are free-form strings at tags 3 and 4. This class neither parses nor
    /// checks their content.
    /// </summary>
    private string _extend1 = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"extend1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string extend1
    {
      get { return _extend1; }
      set { _extend1 = value; }
    }

    private string _extend2 = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"extend2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string extend2
    {
      get { return _extend2; }
      set { _extend2 = value; }
    }

    /// <summary>
    /// Nested message, written length-prefixed under key 42 when non-null. A received message
    /// without tag 5 leaves it null.
    /// </summary>
    private PBPlayerInfo _player = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPlayerInfo player
    {
      get { return _player; }
      set { _player = value; }
    }

    private string _name = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    /// <summary>
    /// towerPoint reuses PBPoint at tag 7, key 58. Like player, it is null unless it is set or
    /// received.
    /// </summary>
    private PBPoint _towerPoint = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"towerPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint towerPoint
    {
      get { return _towerPoint; }
      set { _towerPoint = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
