/*
 * Carries one string, targetCountryFlag, as length-delimited field 1 encoded in UTF-8. An empty
 * string equals the default and is not written.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SChangeCountryFlag")]
  public partial class C2SChangeCountryFlag : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Initialised to empty so reads of a message without field 1 never see null. The setter does
    /// not reject null, and a null value is not serialized.
    /// </summary>
    private string _targetCountryFlag = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"targetCountryFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string targetCountryFlag
    {
      get { return _targetCountryFlag; }
      set { _targetCountryFlag = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
