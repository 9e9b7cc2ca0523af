/*
 * Defines a protobuf-net message with one property per tag from 1 to 62. These hold scalar ints,
 * longs, floats and strings, two nested PBPoint messages, one nested PBMarchExtend, and seven
 * repeated fields backed by read-only lists. Scalars and nested messages sit in private fields
 * behind unchecked get/set properties. List properties expose only a getter, so callers fill them
 * in place and a list is never null. protobuf-net drives both reading and writing from each
 * property's tag and DataFormat, and it stores fields with undeclared tags in the extension
 * object, so they survive a read-then-write cycle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;


namespace net_pb {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBMarchInfo")]
  public class PBMarchInfo : global::ProtoBuf.IExtensible {
    private int _marchId;
    private int _marchType;
    /// <summary>
    /// Nested PBPoint references start null. While null they are left off the wire, and after a
    /// read they stay null if the input lacked them, so readers of origin and target must allow for
    /// null.
    /// </summary>
    private PBPoint _origin;
    private PBPoint _target;
    private long _roleId;
    private int _heroLevel;
    private string _heroName = string.Empty;
    /// <summary>
    /// Readonly list fields are created once with the instance and never swapped. protobuf-net adds
    /// decoded items to the existing list, so deserializing into an instance that already holds
    /// items appends to them rather than replacing them.
    /// </summary>
    private readonly List<PBIntKeyValue> _troop = new List<PBIntKeyValue>();
    private readonly List<PBReward> _rss = new List<PBReward>();
    private int _state;
    /// <summary>
    /// The float fields use FixedSize, so each non-zero value takes a key plus four bytes, whatever
    /// its size; 0f matches the DefaultValue and is omitted.
    /// </summary>
    private float _curTime;
    private float _targetTime;
    private int _space;
    private int _rallyId;
    private float _gathering;
    private float _getCount;
    private int _targetReinforceTroopCapacity;
    private int _rallyTroopCapacity;
    private string _originAllianceTag = string.Empty;
    private long _targetUserId;
    private long _targetRoleId;
    private string _targetRoleName = string.Empty;
    private long _targetAllianceId;
    private string _targetAllianceTag = string.Empty;
    private float _speed;
    private int _originAllianceRank;
    private int _targetAllianceRank;
    private int _targetRssType;
    private int _targetRssLevel;
    private string _icon = string.Empty;
    private string _avatar = string.Empty;
    private int _airCraftId;
    private int _level;
    private int _currentHp;
    /// <summary>
    /// The plane list uses its own element type, while ship shares PBIntKeyValue with troop.
    /// </summary>
    private readonly List<PBIntPlaneInfo> _plane = new List<PBIntPlaneInfo>();
    private readonly List<PBIntKeyValue> _ship = new List<PBIntKeyValue>();
    private int _pirateId;
    private int _formationId;
    private int _command;
    private string _originAllianceSymbol = string.Empty;
    private string _targetAllianceSymbol = string.Empty;
    private float _pixelX;
    private float _pixelY;
    private int _oldState;
    private int _scoutType;
    private int _createTime;
    private long _power;
    private long _originAllianceId;
    private int _fightId;
    private string _targetAllianceName = string.Empty;
    private int _cMsg;
    private string _targetAvatar = string.Empty;
    private int _colorQuality;
    private int _maxHp;
    private int _country;
    private string _avatarCustom = string.Empty;
    private string _targetAvatarCustom = string.Empty;
    private int _hide;
    /// <summary>
    /// The two List&lt;int&gt; fields hold plain ints encoded as varints, one tagged entry per
    /// element.
    /// </summary>
    private readonly List<int> _skillEffects = new List<int>();
    private PBMarchExtend _extendInfo;
    private readonly List<PBSubmarine> _submarines = new List<PBSubmarine>();
    private readonly List<int> _cvSkins = new List<int>();
    /// <summary>
    /// Unknown-field storage stays null until protobuf-net requests it with createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// A new instance has empty strings, zero numbers, null nested messages and empty lists, and it
    /// serializes to nothing beyond any stored extension data.
    /// </summary>
    public PBMarchInfo() {}

    /// <summary>
    /// Tags 1 to 15 take a one-byte key, so marchId is keyed 0x08 ((1 &lt;&lt; 3) | 0). A value of
    /// 0 is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="marchId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int marchId {
      get { return _marchId; }
      set { _marchId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="marchType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int marchType {
      get { return _marchType; }
      set { _marchType = value; }
    }

    /// <summary>
    /// Nested messages use wire type 2: a key (0x1A for tag 3), a length, then the PBPoint's own
    /// encoded fields. A null origin writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="origin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint origin {
      get { return _origin; }
      set { _origin = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="target", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint target {
      get { return _target; }
      set { _target = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long roleId {
      get { return _roleId; }
      set { _roleId = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="heroLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int heroLevel {
      get { return _heroLevel; }
      set { _heroLevel = value; }
    }

    /// <summary>
    /// Strings are written as UTF-8 bytes with a length prefix. An empty heroName equals the
    /// default and is skipped.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="heroName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string heroName {
      get { return _heroName; }
      set { _heroName = value; }
    }

    /// <summary>
    /// Each troop item is written as its own tag-8 entry in list order, and reading preserves that
    /// order. With no setter, callers change contents through Clear and Add.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name="troop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBIntKeyValue> troop {
      get { return _troop; }
    }

    /// <summary>
    /// Same list rules as troop, under tag 9 with PBReward items.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name="rss", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBReward> rss {
      get { return _rss; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int state {
      get { return _state; }
      set { _state = value; }
    }

    /// <summary>
    /// curTime's key is 0x5D ((11 &lt;&lt; 3) | 5), and wire type 5 marks the four-byte fixed
    /// value. It and targetTime are separate floats; nothing here relates one to the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name="curTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float curTime {
      get { return _curTime; }
      set { _curTime = value; }
    }

    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="targetTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float targetTime {
      get { return _targetTime; }
      set { _targetTime = value; }
    }

    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="space", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int space {
      get { return _space; }
      set { _space = value; }
    }

    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name="rallyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rallyId {
      get { return _rallyId; }
      set { _rallyId = value; }
    }

    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name="gathering", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float gathering {
      get { return _gathering; }
      set { _gathering = value; }
    }

    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name="getCount", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float getCount {
      get { return _getCount; }
      set { _getCount = value; }
    }

    /// <summary>
    /// From tag 16 up, the key needs two varint bytes. For tag 17, (17 &lt;&lt; 3) | 0 = 136, which
    /// encodes as 0x88 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name="targetReinforceTroopCapacity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetReinforceTroopCapacity {
      get { return _targetReinforceTroopCapacity; }
      set { _targetReinforceTroopCapacity = value; }
    }

    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name="rallyTroopCapacity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rallyTroopCapacity {
      get { return _rallyTroopCapacity; }
      set { _rallyTroopCapacity = value; }
    }

    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name="originAllianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string originAllianceTag {
      get { return _originAllianceTag; }
      set { _originAllianceTag = value; }
    }

    /// <summary>
    /// As a varint-encoded long, a negative targetUserId costs ten bytes, while a value under 128
    /// costs one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name="targetUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long targetUserId {
      get { return _targetUserId; }
      set { _targetUserId = value; }
    }

    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name="targetRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long targetRoleId {
      get { return _targetRoleId; }
      set { _targetRoleId = value; }
    }

    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name="targetRoleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string targetRoleName {
      get { return _targetRoleName; }
      set { _targetRoleName = value; }
    }

    /// <summary>
    /// Uses the same long varint rules as targetUserId; 0 is not written, so a reader sees the same
    /// thing whether the id was 0 or never set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name="targetAllianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long targetAllianceId {
      get { return _targetAllianceId; }
      set { _targetAllianceId = value; }
    }

    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name="targetAllianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string targetAllianceTag {
      get { return _targetAllianceTag; }
      set { _targetAllianceTag = value; }
    }

    /// <summary>
    /// speed is a fixed four-byte float, so a value like 1.5f writes the same number of bytes as
    /// 1000f.
    /// </summary>
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name="speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float speed {
      get { return _speed; }
      set { _speed = value; }
    }

    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name="originAllianceRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int originAllianceRank {
      get { return _originAllianceRank; }
      set { _originAllianceRank = value; }
    }

    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name="targetAllianceRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetAllianceRank {
      get { return _targetAllianceRank; }
      set { _targetAllianceRank = value; }
    }

    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name="targetRssType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetRssType {
      get { return _targetRssType; }
      set { _targetRssType = value; }
    }

    [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name="targetRssLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetRssLevel {
      get { return _targetRssLevel; }
      set { _targetRssLevel = value; }
    }

    [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name="icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string icon {
      get { return _icon; }
      set { _icon = value; }
    }

    [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name="avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string avatar {
      get { return _avatar; }
      set { _avatar = value; }
    }

    [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name="airCraftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int airCraftId {
      get { return _airCraftId; }
      set { _airCraftId = value; }
    }

    /// <summary>
    /// level, currentHp and maxHp are independent ints; nothing here keeps currentHp within maxHp.
    /// </summary>
    [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level {
      get { return _level; }
      set { _level = value; }
    }

    [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name="currentHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int currentHp {
      get { return _currentHp; }
      set { _currentHp = value; }
    }

    /// <summary>
    /// Each PBIntPlaneInfo is written as a length-prefixed tag-35 entry. Tags above 15 add a second
    /// key byte per element, so a long list pays that extra byte for every item.
    /// </summary>
    [global::ProtoBuf.ProtoMember(35, Name="plane", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBIntPlaneInfo> plane {
      get { return _plane; }
    }

    /// <summary>
    /// ship shares the PBIntKeyValue element type with troop, but its tag is 36, so the two lists
    /// never mix on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(36, Name="ship", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBIntKeyValue> ship {
      get { return _ship; }
    }

    [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name="pirateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pirateId {
      get { return _pirateId; }
      set { _pirateId = value; }
    }

    [global::ProtoBuf.ProtoMember(38, IsRequired = false, Name="formationId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int formationId {
      get { return _formationId; }
      set { _formationId = value; }
    }

    [global::ProtoBuf.ProtoMember(39, IsRequired = false, Name="command", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int command {
      get { return _command; }
      set { _command = value; }
    }

    [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name="originAllianceSymbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string originAllianceSymbol {
      get { return _originAllianceSymbol; }
      set { _originAllianceSymbol = value; }
    }

    [global::ProtoBuf.ProtoMember(41, IsRequired = false, Name="targetAllianceSymbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string targetAllianceSymbol {
      get { return _targetAllianceSymbol; }
      set { _targetAllianceSymbol = value; }
    }

    /// <summary>
    /// pixelX and pixelY are written independently, so a point with pixelX 0 and pixelY 5 sends
    /// only pixelY.
    /// </summary>
    [global::ProtoBuf.ProtoMember(42, IsRequired = false, Name="pixelX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float pixelX {
      get { return _pixelX; }
      set { _pixelX = value; }
    }

    [global::ProtoBuf.ProtoMember(43, IsRequired = false, Name="pixelY", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float pixelY {
      get { return _pixelY; }
      set { _pixelY = value; }
    }

    /// <summary>
    /// oldState and state are separate ints, and setting one does not touch the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(44, IsRequired = false, Name="oldState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int oldState {
      get { return _oldState; }
      set { _oldState = value; }
    }

    [global::ProtoBuf.ProtoMember(45, IsRequired = false, Name="scoutType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int scoutType {
      get { return _scoutType; }
      set { _scoutType = value; }
    }

    /// <summary>
    /// createTime is an int, not a long, so it holds values only up to int.MaxValue (2147483647).
    /// </summary>
    [global::ProtoBuf.ProtoMember(46, IsRequired = false, Name="createTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int createTime {
      get { return _createTime; }
      set { _createTime = value; }
    }

    [global::ProtoBuf.ProtoMember(47, IsRequired = false, Name="power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long power {
      get { return _power; }
      set { _power = value; }
    }

    [global::ProtoBuf.ProtoMember(48, IsRequired = false, Name="originAllianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long originAllianceId {
      get { return _originAllianceId; }
      set { _originAllianceId = value; }
    }

    /// <summary>
    /// Tag 49 here has the same name as tag 1 in PBAttackVideo. Tags are scoped to their own
    /// message, so the two fields share nothing on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(49, IsRequired = false, Name="fightId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fightId {
      get { return _fightId; }
      set { _fightId = value; }
    }

    [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name="targetAllianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string targetAllianceName {
      get { return _targetAllianceName; }
      set { _targetAllianceName = value; }
    }

    /// <summary>
    /// Kept under the name cMsg as given; it is a plain varint int that is omitted when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(51, IsRequired = false, Name="cMsg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cMsg {
      get { return _cMsg; }
      set { _cMsg = value; }
    }

    [global::ProtoBuf.ProtoMember(52, IsRequired = false, Name="targetAvatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string targetAvatar {
      get { return _targetAvatar; }
      set { _targetAvatar = value; }
    }

    [global::ProtoBuf.ProtoMember(53, IsRequired = false, Name="colorQuality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int colorQuality {
      get { return _colorQuality; }
      set { _colorQuality = value; }
    }

    /// <summary>
    /// maxHp uses the two-byte key form: (54 &lt;&lt; 3) | 0 = 432, which encodes as 0xB0 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(54, IsRequired = false, Name="maxHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int maxHp {
      get { return _maxHp; }
      set { _maxHp = value; }
    }

    [global::ProtoBuf.ProtoMember(55, IsRequired = false, Name="country", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int country {
      get { return _country; }
      set { _country = value; }
    }

    [global::ProtoBuf.ProtoMember(56, IsRequired = false, Name="avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string avatarCustom {
      get { return _avatarCustom; }
      set { _avatarCustom = value; }
    }

    [global::ProtoBuf.ProtoMember(57, IsRequired = false, Name="targetAvatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string targetAvatarCustom {
      get { return _targetAvatarCustom; }
      set { _targetAvatarCustom = value; }
    }

    /// <summary>
    /// hide is an int, so any value is carried; 0 is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(58, IsRequired = false, Name="hide", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hide {
      get { return _hide; }
      set { _hide = value; }
    }

    /// <summary>
    /// skillEffects is written one element at a time, each with its own two-byte key 0xD8 0x03 ((59
    /// &lt;&lt; 3) | 0 = 472). The list [5, 7, 9] therefore costs nine bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(59, Name="skillEffects", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> skillEffects {
      get { return _skillEffects; }
    }

    /// <summary>
    /// A null extendInfo is not written. When one is present, its two fields travel inside a
    /// length-prefixed tag-60 entry keyed 0xE2 0x03 ((60 &lt;&lt; 3) | 2 = 482).
    /// </summary>
    [global::ProtoBuf.ProtoMember(60, IsRequired = false, Name="extendInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBMarchExtend extendInfo {
      get { return _extendInfo; }
      set { _extendInfo = value; }
    }

    /// <summary>
    /// Same append-on-read rule as the other lists; each PBSubmarine becomes its own tag-61 entry.
    /// </summary>
    [global::ProtoBuf.ProtoMember(61, Name="submarines", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBSubmarine> submarines {
      get { return _submarines; }
    }

    /// <summary>
    /// Tag 62 is the highest in this message. cvSkins uses the same per-element encoding as
    /// skillEffects, so each int carries its own two-byte key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(62, Name="cvSkins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> cvSkins {
      get { return _cvSkins; }
    }
    /// <summary>
    /// protobuf-net calls this to reach the unknown-field store; passing false returns the current
    /// store, which is null if none was ever made.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
