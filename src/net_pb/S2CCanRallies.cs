/*
 * Carries a PBPoint plus three ints, rallyId, rallyType and canRallyNum. The point is written only
 * when non-null and stays null after decode if absent, so readers must check it before use; the
 * ints are varints dropped from the wire at zero.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CCanRallies")]
  public partial class S2CCanRallies : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null by default; when set, the PBPoint is nested as a length-delimited submessage, and even
    /// an empty one writes its key and a zero length, so it decodes as a non-null instance.
    /// </summary>
    private PBPoint _point = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint point
    {
      get { return _point; }
      set { _point = value; }
    }

    private int _rallyId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rallyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rallyId
    {
      get { return _rallyId; }
      set { _rallyId = value; }
    }

    private int _rallyType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rallyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rallyType
    {
      get { return _rallyType; }
      set { _rallyType = value; }
    }

    /// <summary>
    /// A negative value is accepted and costs ten bytes on the wire; zero costs none.
    /// </summary>
    private int _canRallyNum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"canRallyNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int canRallyNum
    {
      get { return _canRallyNum; }
      set { _canRallyNum = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
