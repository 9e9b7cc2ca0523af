/*
 * Sends gridId, warshipId and num under tags 1, 2 and 3 as one protobuf message. Each is a
 * varint-encoded int that defaults to zero and is left out while it stays zero.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SFormationWarshipArrange")]
  public partial class C2SFormationWarshipArrange : global::ProtoBuf.IExtensible
  {
    private int _gridId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gridId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gridId
    {
      get { return _gridId; }
      set { _gridId = value; }
    }

    private int _warshipId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"warshipId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int warshipId
    {
      get { return _warshipId; }
      set { _warshipId = value; }
    }

    /// <summary>
    /// No range is enforced on num, so any int is written as given. A negative value takes ten
    /// bytes on the wire, and zero is dropped and reads back as zero.
    /// </summary>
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
