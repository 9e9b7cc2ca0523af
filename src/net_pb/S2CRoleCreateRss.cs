/*
 * Pairs a success flag with an optional PBRss sub-message. Both are omitted when at their defaults
 * of false and null.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CRoleCreateRss")]
  public partial class S2CRoleCreateRss : global::ProtoBuf.IExtensible
  {
    private bool _isSuccess;
    /// <summary>
    /// false is the default, so a failed result is sent as an absent field and decodes back to
    /// false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isSuccess", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool isSuccess
    {
      get { return _isSuccess; }
      set { _isSuccess = value; }
    }

    private PBRss _rss = null;
    /// <summary>
    /// rss stays null unless tag 2 is present. Readers must check it even when isSuccess is true,
    /// since nothing here links the two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rss", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBRss rss
    {
      get { return _rss; }
      set { _rss = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
