/*
 * A protobuf-net message with an int mode (varint, tag 1) and a float per (fixed 32-bit, tag 2).
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SWish")]
  public partial class C2SWish : global::ProtoBuf.IExtensible
  {
    private int _mode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mode
    {
      get { return _mode; }
      set { _mode = value; }
    }

    /// <summary>
    /// Because of FixedSize, per always takes four bytes plus the key 0x15 (2 &lt;&lt; 3 | 5) when
    /// it is written. The value 0.0f matches the default and is skipped.
    /// </summary>
    private float _per;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"per", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float per
    {
      get { return _per; }
      set { _per = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
