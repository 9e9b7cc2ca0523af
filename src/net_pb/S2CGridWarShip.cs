/*
 * Groups three ints, num, gridId and warShipId, into one element; S2CPlayerMaxReinforces holds a
 * list of these under grids. Zero values are not written, so an all-zero instance encodes to zero
 * bytes.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CGridWarShip")]
  public partial class S2CGridWarShip : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Key byte 0x08 then the varint: num = 5 becomes 0x08 0x05.
    /// </summary>
    private int _num;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }

    private int _gridId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gridId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gridId
    {
      get { return _gridId; }
      set { _gridId = value; }
    }

    private int _warShipId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"warShipId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int warShipId
    {
      get { return _warShipId; }
      set { _warShipId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
