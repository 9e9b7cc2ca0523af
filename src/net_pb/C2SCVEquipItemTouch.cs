/*
 * Carries itemId and position as optional varint fields 1 and 2, each omitted from the encoding
 * when it equals its default of 0.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SCVEquipItemTouch")]
  public partial class C2SCVEquipItemTouch : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// An itemId of 1 encodes as 0x08 0x01. If the field is missing on read, itemId keeps its
    /// initial value of 0.
    /// </summary>
    private int _itemId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }

    /// <summary>
    /// Field 2, key byte 0x10, and a negative position would take ten bytes.
    /// </summary>
    private int _position;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int position
    {
      get { return _position; }
      set { _position = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
