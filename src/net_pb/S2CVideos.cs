/*
 * Wraps a repeated list of PBAttackVideo sub-messages under tag 1.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CVideos")]
  public partial class S2CVideos : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<PBAttackVideo> _videos = new global::System.Collections.Generic.List<PBAttackVideo>();
    /// <summary>
    /// Each video is its own length-delimited entry, kept in wire order. The list is never null,
    /// and an empty message leaves it empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"videos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAttackVideo> videos
    {
      get { return _videos; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
