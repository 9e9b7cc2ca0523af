/*
 * A protobuf-net message of four int varint fields, scienceLv, scienceOldLv, scienceId and
 * scienceExp at tags 1 to 4, plus a string selectName at tag 5. All fields are optional, and zeros
 * and the empty string are omitted on write.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAllianceScienceInfo")]
  public partial class PBAllianceScienceInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The class does not order scienceLv against scienceOldLv, so either may be larger. A level of
    /// 0 cannot be told apart from an absent one.
    /// </summary>
    private int _scienceLv;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"scienceLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int scienceLv
    {
      get { return _scienceLv; }
      set { _scienceLv = value; }
    }

    /// <summary>
    /// Example: scienceLv = 3 and scienceOldLv = 2 encode as 08 03 10 02.
    /// </summary>
    private int _scienceOldLv;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"scienceOldLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int scienceOldLv
    {
      get { return _scienceOldLv; }
      set { _scienceOldLv = value; }
    }

    private int _scienceId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"scienceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int scienceId
    {
      get { return _scienceId; }
      set { _scienceId = value; }
    }

    private int _scienceExp;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"scienceExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int scienceExp
    {
      get { return _scienceExp; }
      set { _scienceExp = value; }
    }

    /// <summary>
    /// A length-delimited string at tag 5, with key byte 0x2A. It is empty by default, so the
    /// getter returns a non-null value unless null is assigned.
    /// </summary>
    private string _selectName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"selectName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string selectName
    {
      get { return _selectName; }
      set { _selectName = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
