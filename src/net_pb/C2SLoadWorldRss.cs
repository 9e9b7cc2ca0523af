/*
 * Sends a point, two offsets and a serverId under tags 1 to 4 as one protobuf message. The point
 * is a nested PBPoint message; the offsets and serverId are plain ints.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SLoadWorldRss")]
  public partial class C2SLoadWorldRss : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// point starts as null, and null is its DefaultValue. An unset point writes no bytes and reads
    /// back as null, so readers check it before use. A set PBPoint is written as a length-prefixed
    /// sub-message.
    /// </summary>
    private PBPoint _point = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint point
    {
      get { return _point; }
      set { _point = value; }
    }

    /// <summary>
    /// The offsets are signed TwosComplement varints. A negative offset is accepted but is written
    /// sign-extended to ten bytes, and a zero offset is omitted.
    /// </summary>
    private int _x_offset;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"x_offset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int x_offset
    {
      get { return _x_offset; }
      set { _x_offset = value; }
    }

    private int _y_offset;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"y_offset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int y_offset
    {
      get { return _y_offset; }
      set { _y_offset = value; }
    }

    private int _serverId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int serverId
    {
      get { return _serverId; }
      set { _serverId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
