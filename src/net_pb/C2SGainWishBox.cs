/*
 * Sends mode and location as ints under tags 1 and 2 and a force flag under tag 3, all in one
 * protobuf message.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SGainWishBox")]
  public partial class C2SGainWishBox : global::ProtoBuf.IExtensible
  {
    private int _mode;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mode
    {
      get { return _mode; }
      set { _mode = value; }
    }

    private int _location;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"location", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int location
    {
      get { return _location; }
      set { _location = value; }
    }

    /// <summary>
    /// force is a bool written as a one-byte varint. false equals the DefaultValue and is not
    /// written, so only a true flag appears on the wire. An absent tag 3 reads back as false.
    /// </summary>
    private bool _force;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"force", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool force
    {
      get { return _force; }
      set { _force = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
