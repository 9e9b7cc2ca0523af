/*
 * Wraps one watch entry: an int type, an optional S2CWatchHint, an optional S2CTrackInfo and a
 * long id. It is the element type of S2CTrack.watch.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWatchInfo")]
  public partial class S2CWatchInfo : global::ProtoBuf.IExtensible
  {
    private int _type;
    /// <summary>
    /// A type of 0 is the default and is not written. Nothing here ties type to which of hint and
    /// track is filled in.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    private S2CWatchHint _hint = null;
    /// <summary>
    /// hint and track are independent optional fields, so either, both or neither may be null after
    /// decoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CWatchHint hint
    {
      get { return _hint; }
      set { _hint = value; }
    }

    private S2CTrackInfo _track = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"track", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CTrackInfo track
    {
      get { return _track; }
      set { _track = value; }
    }

    private long _id;
    /// <summary>
    /// id is the only 64-bit field here and is written as a varint under tag 4. Zero is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
