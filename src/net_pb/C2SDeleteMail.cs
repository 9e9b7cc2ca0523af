/*
 * Carries a nested PBLongs in mail_id and an int type. mail_id is written only when it is not
 * null, and type only when it is not 0.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SDeleteMail")]
  public partial class C2SDeleteMail : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Stays null after reading input without field 1, so code using mail_id must handle null.
    /// </summary>
    private PBLongs _mail_id = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mail_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBLongs mail_id
    {
      get { return _mail_id; }
      set { _mail_id = value; }
    }

    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
