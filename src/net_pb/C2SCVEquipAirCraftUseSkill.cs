/*
 * Carries eight optional fields: produceId, position, marchId, curX, curY and optType as varint
 * ints, and pixelX and pixelY as fixed 32-bit floats. Every field equal to 0 is skipped on write.
 * For example, a message with only marchId set to 7 encodes to two bytes, key 0x18 and 0x07.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SCVEquipAirCraftUseSkill")]
  public partial class C2SCVEquipAirCraftUseSkill : global::ProtoBuf.IExtensible
  {
    private int _produceId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"produceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int produceId
    {
      get { return _produceId; }
      set { _produceId = value; }
    }

    private int _position;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int position
    {
      get { return _position; }
      set { _position = value; }
    }

    private int _marchId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"marchId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int marchId
    {
      get { return _marchId; }
      set { _marchId = value; }
    }

    /// <summary>
    /// curX and curY are plain ints in fields 4 and 5. A negative coordinate costs ten bytes under
    /// this varint format.
    /// </summary>
    private int _curX;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"curX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int curX
    {
      get { return _curX; }
      set { _curX = value; }
    }

    private int _curY;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"curY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int curY
    {
      get { return _curY; }
      set { _curY = value; }
    }

    /// <summary>
    /// FixedSize writes the float as four little-endian bytes after key 0x35 (field 6, wire type
    /// 5), whatever its magnitude. A value of 0 is still omitted because it equals the default.
    /// </summary>
    private float _pixelX;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"pixelX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float pixelX
    {
      get { return _pixelX; }
      set { _pixelX = value; }
    }

    /// <summary>
    /// Encoded like pixelX, but under key 0x3D for field 7.
    /// </summary>
    private float _pixelY;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"pixelY", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float pixelY
    {
      get { return _pixelY; }
      set { _pixelY = value; }
    }

    /// <summary>
    /// Field 8 has key byte 0x40, and every tag from 1 to 15 fits its key in a single byte.
    /// </summary>
    private int _optType;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"optType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int optType
    {
      get { return _optType; }
      set { _optType = value; }
    }

    /// <summary>
    /// Receives unknown fields on read. GetExtensionObject returns null without allocating when
    /// createIfMissing is false and nothing was stored.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
