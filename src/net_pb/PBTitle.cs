/*
 * Describes a title held by a role under tags 1 to 9: the role's name, user and role ids, alliance
 * tag and name, a title number, a cd value and two avatar strings. Every member is optional, and
 * zero numbers and empty strings match their DefaultValue, so they are omitted when written. A
 * receiver therefore cannot tell an explicit zero from a missing field.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBTitle")]
  public partial class PBTitle : global::ProtoBuf.IExtensible
  {
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }

    private int _title;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int title
    {
      get { return _title; }
      set { _title = value; }
    }

    /// <summary>
    /// userId and roleId are 64-bit longs written as TwosComplement varints. An id up to 127 fits
    /// in one byte after the tag, and larger ids grow by one byte per seven bits, up to ten bytes.
    /// </summary>
    private long _userId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long userId
    {
      get { return _userId; }
      set { _userId = value; }
    }

    private long _roleId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }

    private string _allianceTag = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceTag
    {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }

    /// <summary>
    /// cd is stored as a raw long with no unit conversion here. A zero cd is not sent and reads
    /// back as zero.
    /// </summary>
    private long _cd;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"cd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long cd
    {
      get { return _cd; }
      set { _cd = value; }
    }

    /// <summary>
    /// avatar and avatarCustom are two separate optional strings, and both can be set at once.
    /// Either one left empty is simply not written.
    /// </summary>
    private string _avatar = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string avatar
    {
      get { return _avatar; }
      set { _avatar = value; }
    }

    private string _avatarCustom = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string avatarCustom
    {
      get { return _avatarCustom; }
      set { _avatarCustom = value; }
    }

    private string _allianceName = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceName
    {
      get { return _allianceName; }
      set { _allianceName = value; }
    }

    /// <summary>
    /// Fields with tags this class does not declare are kept here rather than discarded, so they
    /// round-trip when the message is read and written again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
