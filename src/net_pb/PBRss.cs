/*
 * Protobuf-net message with 27 optional members at tags 1 to 27: ints, longs, strings, a nested
 * PBPoint and a repeated PBBoostsLimitCount list. Each member is read and written by tag only, so
 * the declaration order here does not affect the wire format. Every scalar is left out when it
 * equals its default (0 or an empty string), so a sparse object stays small on the wire.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBRss")]
  public partial class PBRss : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Keys for tags 1 to 15 fit in one byte, here (1 &lt;&lt; 3) | 0 = 0x08; tags 16 and up need
    /// two bytes.
    /// </summary>
    private int _wonderId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wonderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int wonderId
    {
      get { return _wonderId; }
      set { _wonderId = value; }
    }

    /// <summary>
    /// A 64-bit varint that defaults to 0, so a zero id is not written.
    /// </summary>
    private long _allianceId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long allianceId
    {
      get { return _allianceId; }
      set { _allianceId = value; }
    }

    /// <summary>
    /// Null is not written; on read it stays null unless tag 3 is present, so callers must check it
    /// before use.
    /// </summary>
    private PBPoint _point = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint point
    {
      get { return _point; }
      set { _point = value; }
    }

    private int _skinId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"skinId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int skinId
    {
      get { return _skinId; }
      set { _skinId = value; }
    }

    private int _type;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Stored as separate longs, and no relation between roleId and userId is checked here.
    /// </summary>
    private long _roleId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }

    private long _userId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long userId
    {
      get { return _userId; }
      set { _userId = value; }
    }

    /// <summary>
    /// Every string member defaults to an empty string rather than null, so reading never leaves
    /// these strings null when their tags are missing.
    /// </summary>
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }

    private string _allianceTag = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceTag
    {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }

    /// <summary>
    /// Zero is the default and is not sent; an explicit state of 0 and an absent state look the
    /// same on the wire.
    /// </summary>
    private int _state;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }

    /// <summary>
    /// A long, while targetTime is an int; each keeps its own range, and values are stored as given
    /// with no conversion.
    /// </summary>
    private long _wonderNextOpenTime;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"wonderNextOpenTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long wonderNextOpenTime
    {
      get { return _wonderNextOpenTime; }
      set { _wonderNextOpenTime = value; }
    }

    private string _allianceName = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceName
    {
      get { return _allianceName; }
      set { _allianceName = value; }
    }

    private string _avatar = "";
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string avatar
    {
      get { return _avatar; }
      set { _avatar = value; }
    }

    private string _avatarCustom = "";
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string avatarCustom
    {
      get { return _avatarCustom; }
      set { _avatarCustom = value; }
    }

    /// <summary>
    /// A long, so large values round-trip; a negative power would take ten bytes as a plain varint.
    /// </summary>
    private long _power;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long power
    {
      get { return _power; }
      set { _power = value; }
    }

    /// <summary>
    /// Tag 16 is the first to need a two-byte key: (16 &lt;&lt; 3) | 0 = 128, written as 0x80 0x01.
    /// </summary>
    private int _kills;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"kills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int kills
    {
      get { return _kills; }
      set { _kills = value; }
    }

    /// <summary>
    /// Sent as a string, not a number; an empty value is skipped on write.
    /// </summary>
    private string _kingdom = "";
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingdom
    {
      get { return _kingdom; }
      set { _kingdom = value; }
    }

    private int _level;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    /// <summary>
    /// Tag 19 is length-delimited, so its key is (19 &lt;&lt; 3) | 2 = 154, written as 0x9A 0x01;
    /// each PBBoostsLimitCount is sent as its own entry, and reading appends to this list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBBoostsLimitCount> _buffs = new global::System.Collections.Generic.List<PBBoostsLimitCount>();
    [global::ProtoBuf.ProtoMember(19, Name=@"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBBoostsLimitCount> buffs
    {
      get { return _buffs; }
    }

    private int _embassy;
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"embassy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int embassy
    {
      get { return _embassy; }
      set { _embassy = value; }
    }

    /// <summary>
    /// A long that defaults to 0, so an unset value is not written and reads back as 0.
    /// </summary>
    private long _burnEndTime;
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"burnEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long burnEndTime
    {
      get { return _burnEndTime; }
      set { _burnEndTime = value; }
    }

    private int _title;
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int title
    {
      get { return _title; }
      set { _title = value; }
    }

    /// <summary>
    /// A long even though other count fields in these messages are int; negative values still
    /// encode as ten-byte varints.
    /// </summary>
    private long _leftCount;
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"leftCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long leftCount
    {
      get { return _leftCount; }
      set { _leftCount = value; }
    }

    /// <summary>
    /// A 32-bit int, so it holds only values within int's range; 0 is omitted on write.
    /// </summary>
    private int _targetTime;
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"targetTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetTime
    {
      get { return _targetTime; }
      set { _targetTime = value; }
    }

    /// <summary>
    /// Strings are written as a UTF-8 length prefix followed by their bytes; an empty value writes
    /// nothing.
    /// </summary>
    private string _countryFlag = "";
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"countryFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string countryFlag
    {
      get { return _countryFlag; }
      set { _countryFlag = value; }
    }

    private string _allianceSymbol = "";
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"allianceSymbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceSymbol
    {
      get { return _allianceSymbol; }
      set { _allianceSymbol = value; }
    }

    /// <summary>
    /// The highest tag, 27, whose key (27 &lt;&lt; 3) | 0 = 216 is written as 0xD8 0x01.
    /// </summary>
    private long _curTime;
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"curTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long curTime
    {
      get { return _curTime; }
      set { _curTime = value; }
    }

    /// <summary>
    /// Fields with tags this class does not declare are held here and written back, so newer fields
    /// survive a round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
