/*
 * Reports one change as an int value, a long extra and an int type. All three are optional varints
 * that are left off the wire when they are zero.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CResourceChange")]
  public partial class S2CResourceChange : global::ProtoBuf.IExtensible
  {
    private int _value;
    /// <summary>
    /// value is 32-bit while extra is 64-bit. A negative value costs ten bytes because
    /// TwosComplement uses no zigzag step.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }

    private long _extra;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"extra", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long extra
    {
      get { return _extra; }
      set { _extra = value; }
    }

    private int _type;
    /// <summary>
    /// A type of 0 is both the default and what an absent tag 3 decodes to, so zero cannot be told
    /// apart from missing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
