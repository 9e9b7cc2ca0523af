/*
 * Protobuf-net message with six optional int fields, arg1 to arg6 at tags 1 to 6, each a plain
 * varint whose default is 0. PBArg3List carries a repeated list of them.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBArg3")]
  public partial class PBArg3 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A value of 0 equals DefaultValue and is left out on write, so a reader cannot tell an
    /// explicit zero from a missing tag; both read back as 0.
    /// </summary>
    private int _arg1;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"arg1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int arg1
    {
      get { return _arg1; }
      set { _arg1 = value; }
    }

    /// <summary>
    /// The field key is (tag &lt;&lt; 3) | wire type, here (2 &lt;&lt; 3) | 0 = 0x10; every tag in
    /// this message is 15 or below, so each key fits in one byte.
    /// </summary>
    private int _arg2;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"arg2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int arg2
    {
      get { return _arg2; }
      set { _arg2 = value; }
    }

    private int _arg3;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"arg3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int arg3
    {
      get { return _arg3; }
      set { _arg3 = value; }
    }

    /// <summary>
    /// Negative values are sign-extended to 64 bits before varint encoding, so -1 costs ten bytes
    /// plus the key.
    /// </summary>
    private int _arg4;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"arg4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int arg4
    {
      get { return _arg4; }
      set { _arg4 = value; }
    }

    private int _arg5;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"arg5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int arg5
    {
      get { return _arg5; }
      set { _arg5 = value; }
    }

    private int _arg6;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"arg6", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int arg6
    {
      get { return _arg6; }
      set { _arg6 = value; }
    }

    /// <summary>
    /// Unknown tags read from the wire are stored here and written out again, so a round trip keeps
    /// them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
