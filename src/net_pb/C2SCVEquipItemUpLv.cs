/*
 * Carries itemId and nextId as optional varint ints under tags 1 and 2, and zero values are not
 * written.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SCVEquipItemUpLv")]
  public partial class C2SCVEquipItemUpLv : global::ProtoBuf.IExtensible
  {
    private int _itemId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }

    /// <summary>
    /// nextId is field 2, key byte 0x10. A value of 0 leaves the field out entirely, and the reader
    /// sees 0 either way.
    /// </summary>
    private int _nextId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"nextId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int nextId
    {
      get { return _nextId; }
      set { _nextId = value; }
    }

    /// <summary>
    /// Lazily created storage for fields received but not declared here, which lets an instance
    /// re-serialize them unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
