/*
 * Declares two protobuf-net contracts: S2CGetAllEnemy only wraps a repeated list of S2CEnemy
 * records, and each S2CEnemy is a flat set of longs, ints and strings. Data flows one way, from
 * wire bytes into these objects or back, with protobuf-net handling encoding through the
 * ProtoMember tags. Every scalar falls back to 0 or the empty string when its tag is missing, so
 * no field is null after reading.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CGetAllEnemy")]
  public partial class S2CGetAllEnemy : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each element is a length-delimited entry under key 0x0A. Deserializing into an existing
    /// S2CGetAllEnemy adds to whatever is already in the list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CEnemy> _enemys = new global::System.Collections.Generic.List<S2CEnemy>();
    [global::ProtoBuf.ProtoMember(1, Name=@"enemys", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CEnemy> enemys
    {
      get { return _enemys; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CEnemy")]
  public partial class S2CEnemy : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Long fields use a 64-bit varint, so any long value fits. A value such as 5000000000 that
    /// overflows int needs no other handling; reading it into an int field would not be compatible.
    /// </summary>
    private long _roleEnemyId = default(long);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleEnemyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long roleEnemyId
    {
      get { return _roleEnemyId; }
      set { _roleEnemyId = value; }
    }
    /// <summary>
    /// The counters from tag 2 to tag 6 are all longs omitted when 0, so an enemy record sent with
    /// every counter at zero carries none of these fields on the wire.
    /// </summary>
    private long _attackNum = default(long);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"attackNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long attackNum
    {
      get { return _attackNum; }
      set { _attackNum = value; }
    }
    private long _electircNum = default(long);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"electircNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long electircNum
    {
      get { return _electircNum; }
      set { _electircNum = value; }
    }
    private long _oilNum = default(long);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"oilNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long oilNum
    {
      get { return _oilNum; }
      set { _oilNum = value; }
    }
    private long _uranuimNum = default(long);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"uranuimNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long uranuimNum
    {
      get { return _uranuimNum; }
      set { _uranuimNum = value; }
    }
    private long _damageNum = default(long);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"damageNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long damageNum
    {
      get { return _damageNum; }
      set { _damageNum = value; }
    }
    private long _enemyAllianceId = default(long);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"enemyAllianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long enemyAllianceId
    {
      get { return _enemyAllianceId; }
      set { _enemyAllianceId = value; }
    }
    /// <summary>
    /// The coordinates are ints under TwosComplement, so negative coordinates are legal but cost
    /// ten bytes each, for example -1 under key 0x40 for tag 8.
    /// </summary>
    private int _enemyCityX = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"enemyCityX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int enemyCityX
    {
      get { return _enemyCityX; }
      set { _enemyCityX = value; }
    }
    private int _enemyCityY = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"enemyCityY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int enemyCityY
    {
      get { return _enemyCityY; }
      set { _enemyCityY = value; }
    }
    /// <summary>
    /// Strings start as string.Empty, and DefaultValue("") makes protobuf-net skip an empty string
    /// on write. After a read, an absent tag and an empty string both give "", and neither is null
    /// unless code assigns null.
    /// </summary>
    private string _enemyAllianceTag = string.Empty;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"enemyAllianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string enemyAllianceTag
    {
      get { return _enemyAllianceTag; }
      set { _enemyAllianceTag = value; }
    }
    private string _enemyName = string.Empty;
    /// <summary>
    /// Tag 11 keeps a one-byte key: (11 &lt;&lt; 3) | 2 = 0x5A. Tags 12 and beyond up to 15 still
    /// fit in one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"enemyName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string enemyName
    {
      get { return _enemyName; }
      set { _enemyName = value; }
    }
    private string _enemyAvatarCustom = string.Empty;
    /// <summary>
    /// Tag 12 is length-delimited with key 0x62; the string is stored as UTF-8 bytes preceded by
    /// their byte count.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"enemyAvatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string enemyAvatarCustom
    {
      get { return _enemyAvatarCustom; }
      set { _enemyAvatarCustom = value; }
    }
    /// <summary>
    /// Per-instance store for unknown fields, so each enemy in the list keeps its own unrecognised
    /// data independently.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
