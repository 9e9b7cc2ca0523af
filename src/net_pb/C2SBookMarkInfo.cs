/*
 * Carries name, point, type and id as protobuf fields 1 to 4. Each is skipped on write when it
 * equals its default (empty string, null, 0 and 0), and a read leaves any missing field at that
 * default.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SBookMarkInfo")]
  public partial class C2SBookMarkInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Starts as an empty string rather than null. The setter still accepts null, and a null name
    /// is not written.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    /// <summary>
    /// Nested message written as length-delimited field 2 only when it is not null. After reading
    /// input that lacked it, point stays null, so callers must check it before use.
    /// </summary>
    private PBPoint _point = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint point
    {
      get { return _point; }
      set { _point = value; }
    }

    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Varint field 4, key byte 0x20. An id of 0 cannot be told apart from an absent id on the
    /// wire.
    /// </summary>
    private int _id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// Holds wire fields this class does not declare. GetExtensionObject creates it lazily when
    /// createIfMissing is true, so those fields are kept for re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
