/*
 * Holds an int range and a list of PBPoint entries. protobuf-net fills the list in place because
 * it has no setter, and it keeps unknown fields in the extension store.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CRangePirate")]
  public partial class S2CRangePirate : global::ProtoBuf.IExtensible
  {
    private int _range;
    /// <summary>
    /// A range of 0 equals the declared default, so it is left off the wire and reads back the same
    /// as an absent field. Negative values take ten bytes because they are plain varints.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"range", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int range
    {
      get { return _range; }
      set { _range = value; }
    }

    private readonly global::System.Collections.Generic.List<PBPoint> _point = new global::System.Collections.Generic.List<PBPoint>();
    /// <summary>
    /// Each point is written under its own tag 2, not packed. The list is never null, and decoding
    /// into an existing instance adds to what it already holds.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBPoint> point
    {
      get { return _point; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
