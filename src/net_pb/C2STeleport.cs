/*
 * A protobuf-net message holding two optional PBPoint values. Each one is encoded as a nested,
 * length-delimited message under its own tag, and it is skipped entirely while it is null.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2STeleport")]
  public partial class C2STeleport : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null is the declared default, so an unset target writes nothing and the receiver then sees
    /// null rather than a zero point.
    /// </summary>
    private PBPoint _target = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint target
    {
      get { return _target; }
      set { _target = value; }
    }

    private PBPoint _towerStoreBackPoint = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"towerStoreBackPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint towerStoreBackPoint
    {
      get { return _towerStoreBackPoint; }
      set { _towerStoreBackPoint = value; }
    }

    /// <summary>
    /// Stores fields with unknown tags so that they survive a decode-then-encode round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
