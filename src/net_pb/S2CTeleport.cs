/*
 * Carries a single optional PBRss sub-message under tag 1.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTeleport")]
  public partial class S2CTeleport : global::ProtoBuf.IExtensible
  {
    private PBRss _rss = null;
    /// <summary>
    /// Left null when tag 1 is absent, so a message without it decodes to an object whose rss must
    /// be null-checked.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rss", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
