/*
 * Carries itemId, produceId and position as optional varint ints under tags 1, 2 and 3, and any
 * field left at 0 is not serialized.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SCVEquipAirCraftOn")]
  public partial class C2SCVEquipAirCraftOn : global::ProtoBuf.IExtensible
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
    /// produceId is field 2 here but field 1 in C2SCVEquipAirCraftOff. The tag, not the name,
    /// decides which value a reader fills.
    /// </summary>
    private int _produceId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"produceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int produceId
    {
      get { return _produceId; }
      set { _produceId = value; }
    }

    /// <summary>
    /// Key byte 0x18. A position of 0 is omitted on write and read back as 0.
    /// </summary>
    private int _position;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
