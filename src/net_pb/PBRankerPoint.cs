/*
 * Protobuf-net message that pairs a long rankerId at tag 1 with a nested PBPoint at tag 2.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBRankerPoint")]
  public partial class PBRankerPoint : global::ProtoBuf.IExtensible
  {
    private long _rankerId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rankerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long rankerId
    {
      get { return _rankerId; }
      set { _rankerId = value; }
    }

    /// <summary>
    /// Null means tag 2 is absent; a set PBPoint is written as a length-prefixed nested message,
    /// and a missing one reads back as null.
    /// </summary>
    private PBPoint _cityPoint = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cityPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint cityPoint
    {
      get { return _cityPoint; }
      set { _cityPoint = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
