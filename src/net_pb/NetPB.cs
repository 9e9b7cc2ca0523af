/*
 * Declares protobuf-net message contracts: plain data classes with no logic, whose members carry
 * fixed tag numbers so protobuf-net can read and write them in the protocol buffers wire format.
 * S2CLogin and S2CEnterGame are top-level messages. S2CEnterGame nests S2CMainCityInfo,
 * S2CQueueTimesList and S2CTroop. S2CAfterEnterGame nests S2CWallInfo, S2CTroop and
 * S2CDailyMission. Those nested types in turn hold lists of S2CBuildingInfo, S2CTrapInfo,
 * S2CTroopInfo and S2CDailyMissionInfo entries. Every class implements IExtensible and keeps its
 * own extension store, so fields with unknown tags survive a read and write round trip. The
 * classes share no state with each other.
 */
namespace net_pb {
  /// <summary>
  /// The contract Name is the message name protobuf-net uses for this type, and it matches the
  /// class name. Only tags 1 and 2 are required. The rest are optional scalars or repeated lists.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CLogin")]
  public class S2CLogin : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net builds an empty instance through this parameterless constructor and then
    /// assigns each decoded member. Replacing it with a constructor that needs arguments would stop
    /// default deserialization.
    /// </summary>
    public S2CLogin() {}
    
    /// <summary>
    /// Has no initializer, so it stays 0 until set. Because the member is required, 0 is still
    /// written to the wire rather than skipped.
    /// </summary>
    private long _userId;
    /// <summary>
    /// Tag 1 is the field's identity on the wire. Renumbering it breaks decoding against any peer
    /// still using the old number. TwosComplement writes a plain varint: 300 takes two bytes (0xAC
    /// 0x02), while any negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long userId
    {
      get { return _userId; }
      set { _userId = value; }
    }
    /// <summary>
    /// Starts null, unlike the optional strings below, which start as string.Empty.
    /// </summary>
    private string _token;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string token
    {
      get { return _token; }
      set { _token = value; }
    }
    /// <summary>
    /// With IsRequired false and DefaultValue 0, protobuf-net skips writing the field when it holds
    /// 0. A reader that never sees the tag keeps the initializer's 0, so a sent 0 and an absent
    /// field look the same after decoding.
    /// </summary>
    private int _is_bind = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_bind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int is_bind
    {
      get { return _is_bind; }
      set { _is_bind = value; }
    }
    private int _last_login_server_id = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"last_login_server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int last_login_server_id
    {
      get { return _last_login_server_id; }
      set { _last_login_server_id = value; }
    }
    /// <summary>
    /// Read-only and exposed through a getter only. protobuf-net therefore adds decoded entries
    /// into this existing list instead of replacing it. Each element is written as its own
    /// length-delimited entry under tag 5, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntLongKeyValue> _roles = new global::System.Collections.Generic.List<PBIntLongKeyValue>();
    [global::ProtoBuf.ProtoMember(5, Name=@"roles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntLongKeyValue> roles
    {
      get { return _roles; }
    }
  
    /// <summary>
    /// The initializer and DefaultValue("") agree. An empty string is not written, and a message
    /// without tag 6 decodes to "" rather than null.
    /// </summary>
    private string _user_account = string.Empty;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"user_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string user_account
    {
      get { return _user_account; }
      set { _user_account = value; }
    }
    /// <summary>
    /// Follows the same omit-when-0 rule as is_bind, at tag 7.
    /// </summary>
    private int _is_first_login = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"is_first_login", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int is_first_login
    {
      get { return _is_first_login; }
      set { _is_first_login = value; }
    }
    /// <summary>
    /// Has the same empty-string default as user_account. The value is copied as given, with no
    /// format check here.
    /// </summary>
    private string _quick_id = string.Empty;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"quick_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string quick_id
    {
      get { return _quick_id; }
      set { _quick_id = value; }
    }
    private string _account_name = string.Empty;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"account_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account_name
    {
      get { return _account_name; }
      set { _account_name = value; }
    }
    /// <summary>
    /// A second repeated field, using PBIntKeyValue entries where roles uses PBIntLongKeyValue.
    /// Decoding appends into this list the same way.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _roleLevels = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(10, Name=@"roleLevels", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> roleLevels
    {
      get { return _roleLevels; }
    }
  
    /// <summary>
    /// Holds fields whose tag numbers this contract does not declare, so a message from a newer
    /// peer can be written back out without losing them. Stays null until something asks for it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// An explicit interface implementation, so it is reachable only through IExtensible.
    /// Extensible.GetExtensionObject takes the field by ref and creates the store on first use only
    /// when createIfMissing is true. Otherwise it hands back the current value, which may be null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Only has_role is required. Every nested message member defaults to null and is written only
  /// when set, as a length-delimited sub-message.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CEnterGame")]
  public class S2CEnterGame : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net uses this parameterless constructor to create the instance before filling
    /// members.
    /// </summary>
    public S2CEnterGame() {}
    
    /// <summary>
    /// Required, so false is written explicitly rather than omitted.
    /// </summary>
    private bool _has_role;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"has_role", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool has_role
    {
      get { return _has_role; }
      set { _has_role = value; }
    }
    /// <summary>
    /// DefaultValue(null) makes protobuf-net skip this member while it is null. When tag 2 is
    /// present, a PBRoleInfo instance is decoded and assigned here.
    /// </summary>
    private PBRoleInfo _roleInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBRoleInfo roleInfo
    {
      get { return _roleInfo; }
      set { _roleInfo = value; }
    }
    /// <summary>
    /// Repeated PBDataCount entries. The list is created once per instance, and decoding appends to
    /// it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBDataCount> _powers = new global::System.Collections.Generic.List<PBDataCount>();
    [global::ProtoBuf.ProtoMember(3, Name=@"powers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBDataCount> powers
    {
      get { return _powers; }
    }
  
    /// <summary>
    /// Embeds the same S2CMainCityInfo contract declared below, so its building list travels inside
    /// this message under tag 4.
    /// </summary>
    private S2CMainCityInfo _city_info = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"city_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CMainCityInfo city_info
    {
      get { return _city_info; }
      set { _city_info = value; }
    }
    /// <summary>
    /// Embeds S2CQueueTimesList, whose single repeated field carries PBQueueTimeInfo entries.
    /// </summary>
    private S2CQueueTimesList _timeQueue = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"timeQueue", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CQueueTimesList timeQueue
    {
      get { return _timeQueue; }
      set { _timeQueue = value; }
    }
    /// <summary>
    /// Uses the S2CTroop shape, a count plus troop entries. S2CAfterEnterGame uses the same shape
    /// for its troops member.
    /// </summary>
    private S2CTroop _wound = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"wound", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CTroop wound
    {
      get { return _wound; }
      set { _wound = value; }
    }
    private S2CTrack _track = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"track", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CTrack track
    {
      get { return _track; }
      set { _track = value; }
    }
    /// <summary>
    /// Optional string. "" is not written, and an absent tag leaves "".
    /// </summary>
    private string _server_name = string.Empty;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"server_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string server_name
    {
      get { return _server_name; }
      set { _server_name = value; }
    }
    private S2COnlineRewardInfo _onlineReward = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"onlineReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2COnlineRewardInfo onlineReward
    {
      get { return _onlineReward; }
      set { _onlineReward = value; }
    }
    /// <summary>
    /// A PBIntMap sub-message. A null reference means the tag was not sent, which is distinct from
    /// a sent but empty map.
    /// </summary>
    private PBIntMap _new_guide = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"new_guide", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBIntMap new_guide
    {
      get { return _new_guide; }
      set { _new_guide = value; }
    }
    /// <summary>
    /// Omitted when 0, the same way as the optional ints in S2CLogin.
    /// </summary>
    private int _server_id = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int server_id
    {
      get { return _server_id; }
      set { _server_id = value; }
    }
    /// <summary>
    /// Carried as an opaque string. Nothing in this class checks or parses it.
    /// </summary>
    private string _headIconUploadUrl = string.Empty;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"headIconUploadUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string headIconUploadUrl
    {
      get { return _headIconUploadUrl; }
      set { _headIconUploadUrl = value; }
    }
  
    /// <summary>
    /// Per-instance store for unknown tags, lazily created through the explicit IExtensible method
    /// below.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Carries 28 tagged members, none of them required. Lists decode into read-only collections,
  /// nested messages default to null, and plain ints or longs are skipped when 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAfterEnterGame")]
  public class S2CAfterEnterGame : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net creates the instance through this constructor before filling the lists and
    /// members.
    /// </summary>
    public S2CAfterEnterGame() {}
    
    /// <summary>
    /// Repeated PBRoleData entries under tag 1. Decoding into an instance that already holds
    /// entries adds to them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBRoleData> _role_datas = new global::System.Collections.Generic.List<PBRoleData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"role_datas", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBRoleData> role_datas
    {
      get { return _role_datas; }
    }
  
    /// <summary>
    /// Repeated S2CBoosts sub-messages. Each element is encoded as its own length-delimited entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CBoosts> _boosts = new global::System.Collections.Generic.List<S2CBoosts>();
    [global::ProtoBuf.ProtoMember(2, Name=@"boosts", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CBoosts> boosts
    {
      get { return _boosts; }
    }
  
    /// <summary>
    /// One of five PBIntMap members in this message, with research_skills, hero_skills,
    /// troopsTrained, deliver and wantedPirateId. Each has its own tag, so they never mix on the
    /// wire despite sharing a type.
    /// </summary>
    private PBIntMap _research_skills = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"research_skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBIntMap research_skills
    {
      get { return _research_skills; }
      set { _research_skills = value; }
    }
    /// <summary>
    /// Embeds S2CWallInfo, declared below, which pairs a wall count with a list of trap entries.
    /// </summary>
    private S2CWallInfo _traps = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"traps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CWallInfo traps
    {
      get { return _traps; }
      set { _traps = value; }
    }
    /// <summary>
    /// Same S2CTroop contract as wound in S2CEnterGame, here under tag 5.
    /// </summary>
    private S2CTroop _troops = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"troops", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CTroop troops
    {
      get { return _troops; }
      set { _troops = value; }
    }
    private PBIntMap _hero_skills = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"hero_skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBIntMap hero_skills
    {
      get { return _hero_skills; }
      set { _hero_skills = value; }
    }
    /// <summary>
    /// Repeated PBAllBags entries. The list starts empty, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBAllBags> _bags = new global::System.Collections.Generic.List<PBAllBags>();
    [global::ProtoBuf.ProtoMember(7, Name=@"bags", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAllBags> bags
    {
      get { return _bags; }
    }
  
    /// <summary>
    /// Embeds S2CDailyMission, whose refreshTime is required inside that sub-message even though
    /// this member itself is optional.
    /// </summary>
    private S2CDailyMission _dailyMission = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"dailyMission", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CDailyMission dailyMission
    {
      get { return _dailyMission; }
      set { _dailyMission = value; }
    }
    private S2CMission _mission = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"mission", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CMission mission
    {
      get { return _mission; }
      set { _mission = value; }
    }
    private S2CDayCount _day_counts = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"day_counts", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CDayCount day_counts
    {
      get { return _day_counts; }
      set { _day_counts = value; }
    }
    /// <summary>
    /// Repeated PBBoostsLimitCount entries under tag 11, separate from the S2CBoosts list at tag 2.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBBoostsLimitCount> _limitBoosts = new global::System.Collections.Generic.List<PBBoostsLimitCount>();
    [global::ProtoBuf.ProtoMember(11, Name=@"limitBoosts", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBBoostsLimitCount> limitBoosts
    {
      get { return _limitBoosts; }
    }
  
    private PBIntMap _troopsTrained = null;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"troopsTrained", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBIntMap troopsTrained
    {
      get { return _troopsTrained; }
      set { _troopsTrained = value; }
    }
    private S2CRoleEquip _roleEquip = null;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"roleEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CRoleEquip roleEquip
    {
      get { return _roleEquip; }
      set { _roleEquip = value; }
    }
    private S2CRoleWish _roleWish = null;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"roleWish", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CRoleWish roleWish
    {
      get { return _roleWish; }
      set { _roleWish = value; }
    }
    private S2CRoleAirCraftCarrier _roleAirCraft = null;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"roleAirCraft", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CRoleAirCraftCarrier roleAirCraft
    {
      get { return _roleAirCraft; }
      set { _roleAirCraft = value; }
    }
    private S2CRoleWarShipFormation _roleFormation = null;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"roleFormation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CRoleWarShipFormation roleFormation
    {
      get { return _roleFormation; }
      set { _roleFormation = value; }
    }
    /// <summary>
    /// The capitalised name is part of the contract Name as well as the property. Renaming only the
    /// property leaves the wire name and tag unchanged.
    /// </summary>
    private PBInts _Allunlock = null;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"Allunlock", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBInts Allunlock
    {
      get { return _Allunlock; }
      set { _Allunlock = value; }
    }
    /// <summary>
    /// A 64-bit value using the same varint encoding as userId. 0 is skipped and decodes back to 0.
    /// </summary>
    private long _king = default(long);
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"king", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long king
    {
      get { return _king; }
      set { _king = value; }
    }
    /// <summary>
    /// Uses a PBInt sub-message rather than a plain int. A null reference tells "not sent" apart
    /// from "sent with 0", which the plain int members with DefaultValue 0 cannot do. allOut,
    /// autoDefend and isAttack follow the same pattern.
    /// </summary>
    private PBInt _defend = null;
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"defend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBInt defend
    {
      get { return _defend; }
      set { _defend = value; }
    }
    private PBInt _allOut = null;
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"allOut", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBInt allOut
    {
      get { return _allOut; }
      set { _allOut = value; }
    }
    private PBInt _autoDefend = null;
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"autoDefend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBInt autoDefend
    {
      get { return _autoDefend; }
      set { _autoDefend = value; }
    }
    private PBInt _isAttack = null;
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"isAttack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBInt isAttack
    {
      get { return _isAttack; }
      set { _isAttack = value; }
    }
    /// <summary>
    /// Embeds S2CMissionTypeRequireList as an optional sub-message under tag 23.
    /// </summary>
    private S2CMissionTypeRequireList _missionRequire = null;
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"missionRequire", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CMissionTypeRequireList missionRequire
    {
      get { return _missionRequire; }
      set { _missionRequire = value; }
    }
    private PBIntMap _deliver = null;
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"deliver", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBIntMap deliver
    {
      get { return _deliver; }
      set { _deliver = value; }
    }
    /// <summary>
    /// Optional PBArg3List sub-message. It stays null when tag 25 is absent.
    /// </summary>
    private PBArg3List _chargeCount = null;
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"chargeCount", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBArg3List chargeCount
    {
      get { return _chargeCount; }
      set { _chargeCount = value; }
    }
    private PBIntMap _wantedPirateId = null;
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"wantedPirateId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBIntMap wantedPirateId
    {
      get { return _wantedPirateId; }
      set { _wantedPirateId = value; }
    }
    /// <summary>
    /// A 32-bit int. Any value that does not fit in int cannot be held here, and 0 is omitted on
    /// write.
    /// </summary>
    private int _createTime = default(int);
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"createTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int createTime
    {
      get { return _createTime; }
      set { _createTime = value; }
    }
    /// <summary>
    /// Optional int at the highest tag in this message. New members need tag numbers not already
    /// used here, such as 29 or above.
    /// </summary>
    private int _weekOfYear = default(int);
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"weekOfYear", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int weekOfYear
    {
      get { return _weekOfYear; }
      set { _weekOfYear = value; }
    }
  
    /// <summary>
    /// Keeps unknown tags for this message only. Each nested message has its own store.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Wraps a single repeated list. With no entries, an instance encodes to zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CMainCityInfo")]
  public class S2CMainCityInfo : global::ProtoBuf.IExtensible
  {
    public S2CMainCityInfo() {}
    
    /// <summary>
    /// Repeated S2CBuildingInfo entries. They are decoded in wire order and appended to this list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CBuildingInfo> _building_info = new global::System.Collections.Generic.List<S2CBuildingInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"building_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CBuildingInfo> building_info
    {
      get { return _building_info; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// id and is_empty are required and always written. The six optional ints are skipped whenever
  /// they hold 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CBuildingInfo")]
  public class S2CBuildingInfo : global::ProtoBuf.IExtensible
  {
    public S2CBuildingInfo() {}
    
    /// <summary>
    /// Required, so even 0 is written under tag 1.
    /// </summary>
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Required bool written as a varint, 1 for true and 0 for false, even when false.
    /// </summary>
    private bool _is_empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_empty", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_empty
    {
      get { return _is_empty; }
      set { _is_empty = value; }
    }
    /// <summary>
    /// Here and through c_msg, each int defaults to 0, and a 0 is indistinguishable from an absent
    /// tag after decoding.
    /// </summary>
    private int _type = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _level = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _state = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _unlock = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"unlock", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unlock
    {
      get { return _unlock; }
      set { _unlock = value; }
    }
    /// <summary>
    /// Uses the same TwosComplement varint, so a negative value would cost ten bytes on the wire.
    /// </summary>
    private int _summary_time = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"summary_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int summary_time
    {
      get { return _summary_time; }
      set { _summary_time = value; }
    }
    /// <summary>
    /// The member name also appears on S2CRsses, at tag 3 there instead of 8. Tags are local to
    /// each contract.
    /// </summary>
    private int _c_msg = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"c_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int c_msg
    {
      get { return _c_msg; }
      set { _c_msg = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Wraps a single repeated list of PBQueueTimeInfo entries.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CQueueTimesList")]
  public class S2CQueueTimesList : global::ProtoBuf.IExtensible
  {
    public S2CQueueTimesList() {}
    
    /// <summary>
    /// The getter-only list receives decoded entries by appending, as elsewhere in this file.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBQueueTimeInfo> _queueTimeList = new global::System.Collections.Generic.List<PBQueueTimeInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"queueTimeList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBQueueTimeInfo> queueTimeList
    {
      get { return _queueTimeList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Pairs an optional count with a repeated list of trap entries. The count is not derived from
  /// the list, so the two can differ.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWallInfo")]
  public class S2CWallInfo : global::ProtoBuf.IExtensible
  {
    public S2CWallInfo() {}
    
    /// <summary>
    /// Omitted when 0. Decoding leaves 0 if tag 1 is missing.
    /// </summary>
    private int _wallsNum = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wallsNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int wallsNum
    {
      get { return _wallsNum; }
      set { _wallsNum = value; }
    }
    /// <summary>
    /// Repeated S2CTrapInfo entries under tag 2.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CTrapInfo> _traps = new global::System.Collections.Generic.List<S2CTrapInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"traps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CTrapInfo> traps
    {
      get { return _traps; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Both members are required, so each entry always writes an id and a count, even when either is
  /// 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTrapInfo")]
  public class S2CTrapInfo : global::ProtoBuf.IExtensible
  {
    public S2CTrapInfo() {}
    
    /// <summary>
    /// Required int under tag 1, written even when 0.
    /// </summary>
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Required, and as a signed int a negative count would still encode, taking ten bytes.
    /// </summary>
    private int _count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Same layout as S2CWallInfo: an optional total under tag 1 and repeated entries under tag 2,
  /// with nothing linking the two.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTroop")]
  public class S2CTroop : global::ProtoBuf.IExtensible
  {
    public S2CTroop() {}
    
    /// <summary>
    /// Optional. 0 is not written.
    /// </summary>
    private int _troopsNum = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"troopsNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int troopsNum
    {
      get { return _troopsNum; }
      set { _troopsNum = value; }
    }
    /// <summary>
    /// Repeated S2CTroopInfo entries, appended on decode.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CTroopInfo> _troops = new global::System.Collections.Generic.List<S2CTroopInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"troops", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CTroopInfo> troops
    {
      get { return _troops; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Same two required int members as S2CTrapInfo, but a separate contract, so a change to one does
  /// not affect the other.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTroopInfo")]
  public class S2CTroopInfo : global::ProtoBuf.IExtensible
  {
    public S2CTroopInfo() {}
    
    /// <summary>
    /// Required id, always written.
    /// </summary>
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Required count, always written.
    /// </summary>
    private int _count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Two independent repeated lists plus two optional ints. A message with all four empty or 0
  /// encodes to no bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CRsses")]
  public class S2CRsses : global::ProtoBuf.IExtensible
  {
    public S2CRsses() {}
    
    /// <summary>
    /// Repeated PBRss entries under tag 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBRss> _rsses = new global::System.Collections.Generic.List<PBRss>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rsses", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBRss> rsses
    {
      get { return _rsses; }
    }
  
    /// <summary>
    /// Repeated PBMarchInfo entries under tag 2, decoded separately from rsses.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBMarchInfo> _marches = new global::System.Collections.Generic.List<PBMarchInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"marches", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBMarchInfo> marches
    {
      get { return _marches; }
    }
  
    /// <summary>
    /// Optional int at tag 3, omitted when 0.
    /// </summary>
    private int _c_msg = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"c_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int c_msg
    {
      get { return _c_msg; }
      set { _c_msg = value; }
    }
    /// <summary>
    /// The property name and the contract Name both use this spelling. Changing only one would make
    /// them disagree.
    /// </summary>
    private int _universeWarUnlokId = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"universeWarUnlokId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int universeWarUnlokId
    {
      get { return _universeWarUnlokId; }
      set { _universeWarUnlokId = value; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// refreshTime is required. The list of mission entries may be empty.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CDailyMission")]
  public class S2CDailyMission : global::ProtoBuf.IExtensible
  {
    public S2CDailyMission() {}
    
    /// <summary>
    /// Required int, so a 0 is still written under tag 1.
    /// </summary>
    private int _refreshTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"refreshTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int refreshTime
    {
      get { return _refreshTime; }
      set { _refreshTime = value; }
    }
    /// <summary>
    /// Repeated S2CDailyMissionInfo entries, appended into this list on decode.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CDailyMissionInfo> _info = new global::System.Collections.Generic.List<S2CDailyMissionInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CDailyMissionInfo> info
    {
      get { return _info; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
