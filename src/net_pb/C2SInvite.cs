/*
 * Sends role_id and user_id as 64-bit ints and name, alliance_Tag and avatar as strings under tags
 * 1 to 5. The layout differs from C2SFriendBlock: there tag 2 is the name string, here it is
 * user_id, so bytes of one type do not decode correctly as the other.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SInvite")]
  public partial class C2SInvite : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Both ids are longs written as varints. Zero is their default and is omitted, so a missing
    /// tag reads back as zero.
    /// </summary>
    private long _role_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }

    private long _user_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }

    private string _name = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    /// <summary>
    /// Binary encoding uses only tag 4, so renaming this property leaves the bytes unchanged, while
    /// changing the tag breaks peers. Empty and null strings are skipped like the other string
    /// fields.
    /// </summary>
    private string _alliance_Tag = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"alliance_Tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string alliance_Tag
    {
      get { return _alliance_Tag; }
      set { _alliance_Tag = value; }
    }

    private string _avatar = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string avatar
    {
      get { return _avatar; }
      set { _avatar = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
