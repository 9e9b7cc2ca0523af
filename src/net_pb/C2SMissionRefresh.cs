/*
 * Requests a mission refresh, holding an operation kind and a mission kind as two optional varint
 * ints under tags 1 and 2, plus an extension store for unknown tags.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SMissionRefresh")]
  public partial class C2SMissionRefresh : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Left off the wire when 0, so the receiver reads 0 both when it was set to 0 and when it was
    /// never set.
    /// </summary>
    private int _opt_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"opt_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opt_type
    {
      get { return _opt_type; }
      set { _opt_type = value; }
    }

    private int _mission_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mission_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mission_type
    {
      get { return _mission_type; }
      set { _mission_type = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
