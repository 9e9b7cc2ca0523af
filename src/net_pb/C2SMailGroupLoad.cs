/*
 * Sends group, arg and num under tags 1 to 3 as one protobuf message. group and num are ints and
 * arg is a long; all are varint-encoded and omitted at zero.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SMailGroupLoad")]
  public partial class C2SMailGroupLoad : global::ProtoBuf.IExtensible
  {
    private int _group;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int group
    {
      get { return _group; }
      set { _group = value; }
    }

    /// <summary>
    /// arg is the only 64-bit field, so a value above the int range survives here but would not fit
    /// in group or num. A zero arg cannot be told apart from an absent one.
    /// </summary>
    private long _arg;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"arg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long arg
    {
      get { return _arg; }
      set { _arg = value; }
    }

    private int _num;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
