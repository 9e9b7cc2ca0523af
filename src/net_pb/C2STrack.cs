/*
 * A protobuf-net message that mixes a long id, a nested PBPoint, an int and three strings under
 * tags 1 to 6. Every member is optional and carries a DefaultValue, so values equal to 0, null or
 * the empty string are omitted when the message is written and restored to those defaults when it
 * is read. The class is partial, so other members can be added in another file without touching
 * these ones.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2STrack")]
  public partial class C2STrack : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Uses wire tag 1 with varint encoding. A value such as 5 writes as 08 05, while a negative
    /// value always takes ten bytes.
    /// </summary>
    private long _track_role_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"track_role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long track_role_id
    {
      get { return _track_role_id; }
      set { _track_role_id = value; }
    }

    /// <summary>
    /// A nested PBPoint under tag 2, with key byte 0x12 (2 &lt;&lt; 3 | 2, the length-delimited
    /// wire type).
    /// </summary>
    private PBPoint _point = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint point
    {
      get { return _point; }
      set { _point = value; }
    }

    /// <summary>
    /// The strings start as the empty string rather than null, so readers of name, allianceName and
    /// allianceTag need no null check unless a caller assigns null.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    private int _countryId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"countryId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int countryId
    {
      get { return _countryId; }
      set { _countryId = value; }
    }

    private string _allianceName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceName
    {
      get { return _allianceName; }
      set { _allianceName = value; }
    }

    private string _allianceTag = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceTag
    {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
