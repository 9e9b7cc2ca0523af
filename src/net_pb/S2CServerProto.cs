/*
 * Declares protobuf-net message contracts that the server sends to the client. They cover fight
 * participants and their troop counts, transport and gathering results, and alliance operations
 * and listings. None of the classes holds logic: each property wraps a private field, and the
 * serializer reads and writes it by the number in its ProtoMember attribute, not by its name.
 * Fight reports nest, so S2CFightDetails holds lists of S2CFightTroops, and each of those holds a
 * list of S2CFightTroopsInfo rows. Every class implements IExtensible, so fields the client does
 * not know are kept in a per-instance extension object and not lost.
 */
namespace net_pb {
  /// <summary>
  /// One fighter's entry in a fight result: identity, position, aircraft, level and hp values, the
  /// total and lost key-value lists, rewards, and several integer bonus fields. Every scalar member
  /// is optional with a DefaultValue, so a value equal to that default (0, false, "" or null) is
  /// left off the wire. The receiver then sees the field's initial value instead, which means an
  /// explicit zero and an absent field decode the same way.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CFightFighter")]
  public class S2CFightFighter : global::ProtoBuf.IExtensible {
    /// <summary>
    /// TwosComplement writes the id as a plain varint. Small positive ids take few bytes (300 takes
    /// two), while any negative id takes ten.
    /// </summary>
    private long _roleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(long))]
    public long roleId {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Starts as string.Empty to match DefaultValue(""), so a message decoded without field 2 reads
    /// as empty, not null.
    /// </summary>
    private string _name = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// Nested message that is null by default and omitted when null. A decoded fighter with no
    /// point field has point == null, so readers must check it before use.
    /// </summary>
    private PBPoint _point = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public PBPoint point {
      get { return _point; }
      set { _point = value; }
    }
    private string _avatar = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string avatar {
      get { return _avatar; }
      set { _avatar = value; }
    }
    private string _allanceTag = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"allanceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string allanceTag {
      get { return _allanceTag; }
      set { _allanceTag = value; }
    }
    /// <summary>
    /// Like the other int members, this is encoded as a varint with TwosComplement, so a negative
    /// value such as -1 costs ten bytes. Zero equals the default and is not written at all.
    /// </summary>
    private int _airCraftId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"airCraftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int airCraftId {
      get { return _airCraftId; }
      set { _airCraftId = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int level {
      get { return _level; }
      set { _level = value; }
    }
    private int _currentHp;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"currentHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int currentHp {
      get { return _currentHp; }
      set { _currentHp = value; }
    }
    private int _exp;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int exp {
      get { return _exp; }
      set { _exp = value; }
    }
    /// <summary>
    /// Repeated field with no setter: the serializer fills it by adding to the list the getter
    /// returns, and an empty list writes nothing. Decoding into an instance that already holds
    /// entries appends to them and does not replace them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _total = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(10, Name=@"total", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> total {
      get { return _total; }
    }
  
    /// <summary>
    /// Same shape as total but under field 11. The two lists are independent, and nothing here
    /// checks that their keys match or that their lengths agree.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _lost = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(11, Name=@"lost", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> lost {
      get { return _lost; }
    }
  
    /// <summary>
    /// Optional nested reward list that stays null when the message carries no field 12.
    /// </summary>
    private PBRewardList _rewards = null;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public PBRewardList rewards {
      get { return _rewards; }
      set { _rewards = value; }
    }
    private int _pirateId;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"pirateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int pirateId {
      get { return _pirateId; }
      set { _pirateId = value; }
    }
    private int _formationId;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"formationId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int formationId {
      get { return _formationId; }
      set { _formationId = value; }
    }
    /// <summary>
    /// Optional nested map. Like the other message-typed members, it is null unless field 15
    /// arrives or a caller assigns it.
    /// </summary>
    private PBIntMap _boosts = null;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"boosts", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public PBIntMap boosts {
      get { return _boosts; }
      set { _boosts = value; }
    }
    private int _colorQuality;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"colorQuality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int colorQuality {
      get { return _colorQuality; }
      set { _colorQuality = value; }
    }
    private int _maxHp;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"maxHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int maxHp {
      get { return _maxHp; }
      set { _maxHp = value; }
    }
    /// <summary>
    /// Empty by default, so it is omitted when empty, the same as avatar.
    /// </summary>
    private string _avatarCustom = string.Empty;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string avatarCustom {
      get { return _avatarCustom; }
      set { _avatarCustom = value; }
    }
    /// <summary>
    /// Encoded as a varint 0 or 1. False matches the default and is not written, so only a true
    /// value appears on the wire.
    /// </summary>
    private bool _isMassacre;
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"isMassacre", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
    public bool isMassacre {
      get { return _isMassacre; }
      set { _isMassacre = value; }
    }
    private int _hasAttackPirateRewardMultiple;
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"hasAttackPirateRewardMultiple", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int hasAttackPirateRewardMultiple {
      get { return _hasAttackPirateRewardMultiple; }
      set { _hasAttackPirateRewardMultiple = value; }
    }
    /// <summary>
    /// Carried independently of field 20. Nothing in this class ties the two values together, so
    /// any relation between them is left to the code that reads them.
    /// </summary>
    private int _attackPirateRewardMultiple;
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"attackPirateRewardMultiple", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int attackPirateRewardMultiple {
      get { return _attackPirateRewardMultiple; }
      set { _attackPirateRewardMultiple = value; }
    }
    /// <summary>
    /// Fields 22 and 23 are the highest numbers in this message. A new member needs a number not
    /// used above, because the number, not the property name, identifies it on the wire.
    /// </summary>
    private int _boostEncroaching;
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"boostEncroaching", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int boostEncroaching {
      get { return _boostEncroaching; }
      set { _boostEncroaching = value; }
    }
    private int _boostOilOnTheFire;
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"boostOilOnTheFire", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int boostOilOnTheFire {
      get { return _boostOilOnTheFire; }
      set { _boostOilOnTheFire = value; }
    }
    /// <summary>
    /// Holds fields from the stream whose numbers match no member here, so they are kept for the
    /// life of the object. It stays null until something asks for it with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so it is reachable only through an IExtensible reference.
    /// It passes the field by ref so the helper can create and store the extension object in place
    /// the first time one is needed.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A smaller fight participant record than S2CFightFighter. Its first three fields are required,
  /// so they are written even when they hold default values.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CFightHelper")]
  public class S2CFightHelper : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Required, so 0 is still written on every encode, and it carries no DefaultValue attribute
    /// because it is never skipped.
    /// </summary>
    private long _roleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long roleId {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Unlike the optional strings, the required ones have no initializer, so a new instance holds
    /// null here until the field is set or decoded.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    private string _avatar;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string avatar {
      get { return _avatar; }
      set { _avatar = value; }
    }
    /// <summary>
    /// Optional, unlike the three fields above it, so an empty tag is left out of the message.
    /// </summary>
    private string _allanceTag = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"allanceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string allanceTag {
      get { return _allanceTag; }
      set { _allanceTag = value; }
    }
    /// <summary>
    /// Optional int, so zero is omitted and reads back as zero.
    /// </summary>
    private int _loyalty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"loyalty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int loyalty {
      get { return _loyalty; }
      set { _loyalty = value; }
    }
    /// <summary>
    /// Repeated lists under fields 6 and 7. They are filled through their getters and appended to
    /// on decode, as in S2CFightFighter.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _total = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(6, Name=@"total", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> total {
      get { return _total; }
    }
  
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _lost = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(7, Name=@"lost", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> lost {
      get { return _lost; }
    }
  
    /// <summary>
    /// Optional nested reward list that is null when absent.
    /// </summary>
    private PBRewardList _rewards = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public PBRewardList rewards {
      get { return _rewards; }
      set { _rewards = value; }
    }
    private string _avatarCustom = string.Empty;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string avatarCustom {
      get { return _avatarCustom; }
      set { _avatarCustom = value; }
    }
    /// <summary>
    /// These carry the same pair of values as fields 20 and 21 of S2CFightFighter, but under
    /// different numbers. Code that copies between the two classes must go by property, not by
    /// field number.
    /// </summary>
    private int _hasAttackPirateRewardMultiple;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"hasAttackPirateRewardMultiple", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int hasAttackPirateRewardMultiple {
      get { return _hasAttackPirateRewardMultiple; }
      set { _hasAttackPirateRewardMultiple = value; }
    }
    private int _attackPirateRewardMultiple;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"attackPirateRewardMultiple", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int attackPirateRewardMultiple {
      get { return _attackPirateRewardMultiple; }
      set { _attackPirateRewardMultiple = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Top of the fight report tree: two lists of S2CFightTroops, one per side. Either list may be
  /// empty, in which case nothing is written for it and the decoded list is empty, not null.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CFightDetails")]
  public class S2CFightDetails : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Filled through the getter. Each element is written as its own length-prefixed S2CFightTroops
    /// message under field 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CFightTroops> _attacker = new global::System.Collections.Generic.List<S2CFightTroops>();
    [global::ProtoBuf.ProtoMember(1, Name=@"attacker", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CFightTroops> attacker {
      get { return _attacker; }
    }
  
    /// <summary>
    /// Same handling as attacker, under field 2.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CFightTroops> _defenser = new global::System.Collections.Generic.List<S2CFightTroops>();
    [global::ProtoBuf.ProtoMember(2, Name=@"defenser", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CFightTroops> defenser {
      get { return _defenser; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One side's troop report: a required role_name, per-troop rows in info, and three totals
  /// carried as separate fields.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CFightTroops")]
  public class S2CFightTroops : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Required string with no initializer, so it is null until it is set or decoded, and written
    /// on every encode.
    /// </summary>
    private string _role_name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string role_name {
      get { return _role_name; }
      set { _role_name = value; }
    }
    /// <summary>
    /// Rows for individual troop entries. They are appended on decode like every repeated member
    /// here.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CFightTroopsInfo> _info = new global::System.Collections.Generic.List<S2CFightTroopsInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CFightTroopsInfo> info {
      get { return _info; }
    }
  
    /// <summary>
    /// The three totals are stored as sent, and nothing here sums them from info. For example, info
    /// rows with origin 100 and 50 do not by themselves set originTotal to 150.
    /// </summary>
    private int _originTotal;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"originTotal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int originTotal {
      get { return _originTotal; }
      set { _originTotal = value; }
    }
    private int _woundedTotal;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"woundedTotal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int woundedTotal {
      get { return _woundedTotal; }
      set { _woundedTotal = value; }
    }
    private int _killedTotal;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"killedTotal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int killedTotal {
      get { return _killedTotal; }
      set { _killedTotal = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Row inside S2CFightTroops.info. All four fields are optional ints, so a row with every value
  /// zero encodes to zero bytes and decodes back as all zeros.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CFightTroopsInfo")]
  public class S2CFightTroopsInfo : global::ProtoBuf.IExtensible {
    private int _troopId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"troopId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int troopId {
      get { return _troopId; }
      set { _troopId = value; }
    }
    /// <summary>
    /// No rule in this class relates origin, wounded and killed. A row such as origin 10, wounded
    /// 3, killed 2 is kept as three independent numbers.
    /// </summary>
    private int _origin;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"origin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int origin {
      get { return _origin; }
      set { _origin = value; }
    }
    private int _wounded;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"wounded", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int wounded {
      get { return _wounded; }
      set { _wounded = value; }
    }
    private int _killed;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"killed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int killed {
      get { return _killed; }
      set { _killed = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Result message with a required rewards list plus an optional name and alliance tag.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTransport")]
  public class S2CTransport : global::ProtoBuf.IExtensible {
    /// <summary>
    /// This is field 2 even though it is declared first. The number, not the position in the class,
    /// identifies a field, so reordering members keeps messages readable by both sides.
    /// </summary>
    private string _roleName = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string roleName {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private string _allianceTag = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string allianceTag {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }
    /// <summary>
    /// Required nested message with no initializer. A new instance holds null here until a
    /// PBRewardList is assigned.
    /// </summary>
    private PBRewardList _rewards;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBRewardList rewards {
      get { return _rewards; }
      set { _rewards = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Gathering result: a required type string and level, plus optional rewards and point that stay
  /// null when absent.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CResourceGath")]
  public class S2CResourceGath : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Required string with no initializer, so it is null on a new instance.
    /// </summary>
    private string _rssType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rssType", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string rssType {
      get { return _rssType; }
      set { _rssType = value; }
    }
    /// <summary>
    /// Required int, written even when 0, so the receiver always gets an explicit level.
    /// </summary>
    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level {
      get { return _level; }
      set { _level = value; }
    }
    private PBRewardList _rewards = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public PBRewardList rewards {
      get { return _rewards; }
      set { _rewards = value; }
    }
    /// <summary>
    /// Optional nested point. Readers must handle null as they do for rewards.
    /// </summary>
    private PBPoint _point = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public PBPoint point {
      get { return _point; }
      set { _point = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Alliance operation notice: a required opt_type plus optional fields. Nothing in this class
  /// checks which optional fields accompany which opt_type value.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAllianceOperate")]
  public class S2CAllianceOperate : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Two free-form strings whose content this class does not define. Both default to empty and
    /// are omitted when empty.
    /// </summary>
    private string _extend = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"extend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string extend {
      get { return _extend; }
      set { _extend = value; }
    }
    private string _extend1 = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"extend1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string extend1 {
      get { return _extend1; }
      set { _extend1 = value; }
    }
    /// <summary>
    /// Optional, so an id of 0 is not written. A receiver cannot tell a zero id from a message
    /// without this field.
    /// </summary>
    private long _be_opt_role_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"be_opt_role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(long))]
    public long be_opt_role_id {
      get { return _be_opt_role_id; }
      set { _be_opt_role_id = value; }
    }
    private string _name = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// Optional nested gift message, null unless field 6 is present.
    /// </summary>
    private PBAllianceGift _newGift = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"newGift", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public PBAllianceGift newGift {
      get { return _newGift; }
      set { _newGift = value; }
    }
    /// <summary>
    /// Optional nested reward list, null unless field 7 is present.
    /// </summary>
    private PBRewardList _giftRewards = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"giftRewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public PBRewardList giftRewards {
      get { return _giftRewards; }
      set { _giftRewards = value; }
    }
    /// <summary>
    /// This is field 1 despite being declared last. It is required, so it is written even when it
    /// is 0.
    /// </summary>
    private int _opt_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"opt_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int opt_type {
      get { return _opt_type; }
      set { _opt_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CDisplaceLeader")]
  public class S2CDisplaceLeader : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Optional long. It reads as 0 when the field is absent.
    /// </summary>
    private long _roldId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(long))]
    public long roldId {
      get { return _roldId; }
      set { _roldId = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int state {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Carried as a plain int with no unit or epoch fixed here. Zero is omitted on the wire.
    /// </summary>
    private int _startTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int startTime {
      get { return _startTime; }
      set { _startTime = value; }
    }
    /// <summary>
    /// Repeated long without IsPacked, so each id is written with its own field key: three ids
    /// produce three key-and-varint pairs, not one length-prefixed block. Decoding appends to the
    /// existing list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<long> _voteRoleIds = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(4, Name=@"voteRoleIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> voteRoleIds {
      get { return _voteRoleIds; }
    }
  
    /// <summary>
    /// Optional int, omitted when zero like startTime.
    /// </summary>
    private int _displaceTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"displaceTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int displaceTime {
      get { return _displaceTime; }
      set { _displaceTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One page of alliances: the list and its page number.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAllianceList")]
  public class S2CAllianceList : global::ProtoBuf.IExtensible {
    private readonly global::System.Collections.Generic.List<PBAlliance> _allianceList = new global::System.Collections.Generic.List<PBAlliance>();
    [global::ProtoBuf.ProtoMember(1, Name=@"allianceList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAlliance> allianceList {
      get { return _allianceList; }
    }
  
    /// <summary>
    /// Optional, so page 0 matches the default and is left off the wire. A decoded message without
    /// field 2 also reads as page 0.
    /// </summary>
    private int _page;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int page {
      get { return _page; }
      set { _page = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Member listing with a required id and name, followed by the members themselves.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAllianceMemberList")]
  public class S2CAllianceMemberList : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Required, so it is written even when 0.
    /// </summary>
    private long _alliance_role_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"alliance_role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long alliance_role_id {
      get { return _alliance_role_id; }
      set { _alliance_role_id = value; }
    }
    /// <summary>
    /// Required string with no initializer, so it is null until set or decoded.
    /// </summary>
    private string _alliance_role_name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"alliance_role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string alliance_role_name {
      get { return _alliance_role_name; }
      set { _alliance_role_name = value; }
    }
    /// <summary>
    /// Filled through the getter and appended on decode. An empty alliance list writes nothing for
    /// field 3.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBAllianceMember> _allianceMemberList = new global::System.Collections.Generic.List<PBAllianceMember>();
    [global::ProtoBuf.ProtoMember(3, Name=@"allianceMemberList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAllianceMember> allianceMemberList {
      get { return _allianceMemberList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Rank update for one role: a required role id plus optional rank and two time values.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAllianceRankChange")]
  public class S2CAllianceRankChange : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Required, so every encoded message carries a role id, even 0.
    /// </summary>
    private long _role_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id {
      get { return _role_id; }
      set { _role_id = value; }
    }
    /// <summary>
    /// Optional, so rank 0 is omitted and decodes as 0.
    /// </summary>
    private int _rank;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int rank {
      get { return _rank; }
      set { _rank = value; }
    }
    /// <summary>
    /// Both time fields are plain ints with no unit fixed here. Each is omitted when zero, so a
    /// zero time and an absent one look the same to the receiver.
    /// </summary>
    private int _last_up_time;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"last_up_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int last_up_time {
      get { return _last_up_time; }
      set { _last_up_time = value; }
    }
    private int _last_down_time;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"last_down_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int last_down_time {
      get { return _last_down_time; }
      set { _last_down_time = value; }
    }
    /// <summary>
    /// Keeps unknown fields for this message, the same as in the other classes.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
