/*
 * Wraps a repeated S2CCDNLanguage list at tag 1, the same element type S2CCDNVersion carries at
 * tag 8.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CCDNLanguages")]
  public partial class S2CCDNLanguages : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Get-only; decoding adds to this list rather than replacing it, so decoding into a reused
    /// instance appends after the old entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CCDNLanguage> _languages = new global::System.Collections.Generic.List<S2CCDNLanguage>();
    [global::ProtoBuf.ProtoMember(1, Name=@"languages", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CCDNLanguage> languages
    {
      get { return _languages; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
