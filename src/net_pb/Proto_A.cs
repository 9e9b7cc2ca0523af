/*
 * Declares the protobuf-net message contracts the network layer reads and writes: alliance boss
 * battles, submarine production with its buff entries, client IP details, alliance buildings,
 * warehouse events, PVE stage progress and server error replies. Each class is a property bag with
 * no logic of its own. The ProtoMember tag identifies a field on the wire, not the property name
 * or where it is declared, so existing tags must not be renumbered or reused. Nested messages link
 * by type: PBSubmarine holds PBRanDataBuff entries, and PBAllianceBuild holds
 * PBAllianceBuildMarch, PBNeedResource and PBIntKeyValue lists. Every class keeps an extension
 * object so that fields it does not know survive being read and written again.
 */
namespace net_pb{

    #region allianceBossBattlePB

    /// <summary>
    /// One alliance boss battle record with tags 1 to 22 in unbroken order. Every scalar here is
    /// optional and marked with a DefaultValue of zero, an empty string or null. protobuf-net
    /// therefore leaves out any field that equals that default when writing. A reader cannot tell a
    /// field sent as 0 from one that was never sent, because both read back as 0. The same holds
    /// for an empty summonerName and a null point.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAllianceBossBattle")]
    public class PBAllianceBossBattle : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net builds instances through this public parameterless constructor when
        /// deserializing, so removing it or adding required parameters would stop messages of this
        /// type from being read.
        /// </summary>
        public PBAllianceBossBattle() {}
        
        /// <summary>
        /// TwosComplement writes the long as a plain varint rather than zig-zag. A negative id
        /// therefore costs ten bytes, and switching to ZigZag would change how both sides interpret
        /// the bytes.
        /// </summary>
        private long _allianceId = default(long);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(long))]
        public long allianceId
        {
            get { return _allianceId; }
            set { _allianceId = value; }
        }
        /// <summary>
        /// battleId and the other int fields are 32-bit, so a peer value outside int range cannot
        /// be carried. The DefaultValue of 0 means a zero id is omitted on the wire.
        /// </summary>
        private int _battleId = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int battleId
        {
            get { return _battleId; }
            set { _battleId = value; }
        }
        private int _bossId = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int bossId
        {
            get { return _bossId; }
            set { _bossId = value; }
        }
        private int _partId = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"partId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int partId
        {
            get { return _partId; }
            set { _partId = value; }
        }
        /// <summary>
        /// summonerId shares the long varint encoding of allianceId, and a value of 0 is likewise
        /// not written.
        /// </summary>
        private long _summonerId = default(long);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"summonerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(long))]
        public long summonerId
        {
            get { return _summonerId; }
            set { _summonerId = value; }
        }
        /// <summary>
        /// The backing field starts as "" rather than null, so reading a message without tag 6
        /// yields an empty string that can be used without a null check. The setter still accepts
        /// null, and protobuf-net does not write a null string.
        /// </summary>
        private string _summonerName = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"summonerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string summonerName
        {
            get { return _summonerName; }
            set { _summonerName = value; }
        }
        /// <summary>
        /// startTime and endTime are independent ints. Nothing here checks that endTime is not
        /// earlier than startTime, and a zero value for either is omitted.
        /// </summary>
        private int _startTime = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        private int _endTime = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        /// <summary>
        /// point starts null and stays null when tag 9 is absent from the input, so callers must
        /// null-check it before reading its members. Because it is a nested message, assigning a
        /// PBPoint stores the reference and does not copy the object.
        /// </summary>
        private PBPoint _point = null;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(PBPoint))]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }
        /// <summary>
        /// totalHp and lostHp are stored independently. Nothing here keeps lostHp at or below
        /// totalHp or derives one from the other.
        /// </summary>
        private int _totalHp = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"totalHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int totalHp
        {
            get { return _totalHp; }
            set { _totalHp = value; }
        }
        private int _lostHp = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"lostHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int lostHp
        {
            get { return _lostHp; }
            set { _lostHp = value; }
        }
        /// <summary>
        /// triggerEvent is a raw int whose values are not defined in this class. Zero is its
        /// default and is not sent.
        /// </summary>
        private int _triggerEvent = default(int);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"triggerEvent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int triggerEvent
        {
            get { return _triggerEvent; }
            set { _triggerEvent = value; }
        }
        /// <summary>
        /// state is a plain int code with no enum behind it. Zero counts as both the default and
        /// the not-sent value, so a state numbered 0 cannot be told apart from a missing one.
        /// </summary>
        private int _state = default(int);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        private int _diedTime = default(int);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"diedTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int diedTime
        {
            get { return _diedTime; }
            set { _diedTime = value; }
        }
        /// <summary>
        /// Tags 15 to 21 carry the monster's own id, timing values, hp pair and state. These are
        /// kept apart from the battle-level totalHp, lostHp and state above and are not
        /// cross-checked with them.
        /// </summary>
        private int _monsterId = default(int);
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"monsterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int monsterId
        {
            get { return _monsterId; }
            set { _monsterId = value; }
        }
        private int _monsterHatchTime = default(int);
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"monsterHatchTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int monsterHatchTime
        {
            get { return _monsterHatchTime; }
            set { _monsterHatchTime = value; }
        }
        private int _monsterBirthTime = default(int);
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"monsterBirthTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int monsterBirthTime
        {
            get { return _monsterBirthTime; }
            set { _monsterBirthTime = value; }
        }
        private int _monsterOverTime = default(int);
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"monsterOverTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int monsterOverTime
        {
            get { return _monsterOverTime; }
            set { _monsterOverTime = value; }
        }
        /// <summary>
        /// monsterMaxHp and monsterLostHp follow the same int rules as totalHp and lostHp: 32-bit
        /// range, zero omitted, and no relation enforced between them.
        /// </summary>
        private int _monsterMaxHp = default(int);
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"monsterMaxHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int monsterMaxHp
        {
            get { return _monsterMaxHp; }
            set { _monsterMaxHp = value; }
        }
        private int _monsterLostHp = default(int);
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"monsterLostHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int monsterLostHp
        {
            get { return _monsterLostHp; }
            set { _monsterLostHp = value; }
        }
        private int _monsterState = default(int);
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"monsterState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int monsterState
        {
            get { return _monsterState; }
            set { _monsterState = value; }
        }
        /// <summary>
        /// joinRoleNum takes the highest tag in this message, so a new field would need tag 23 or
        /// above to avoid clashing with existing readers.
        /// </summary>
        private int _joinRoleNum = default(int);
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"joinRoleNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int joinRoleNum
        {
            get { return _joinRoleNum; }
            set { _joinRoleNum = value; }
        }
        /// <summary>
        /// Holds fields whose tags this class does not declare. protobuf-net stores them here on
        /// read and writes them back on serialize. GetExtensionObject is the IExtensible hook
        /// protobuf-net calls. With createIfMissing false it may return null instead of allocating,
        /// and the helper lazily fills this field through the ref argument.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    #endregion

    #region submarinePB

    /// <summary>
    /// Submarine production record. It pairs the scalar ids at tags 1, 2, 4 and 5 with a repeated
    /// list of PBRanDataBuff at tag 3. The tag numbers sit out of order with the declaration order
    /// of the properties, and only the tags matter on the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBSubmarine")]
    public class PBSubmarine : global::ProtoBuf.IExtensible
    {
        public PBSubmarine() {}

        private int _produceId = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"produceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int produceId
        {
            get { return _produceId; }
            set { _produceId = value; }
        }
        /// <summary>
        /// dataId is optional with default 0, so a zero value is not written and reads back as 0
        /// when absent.
        /// </summary>
        private int _dataId = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"dataId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default (int))]
        public int dataId
        {
            get { return _dataId; }
            set { _dataId = value; }
        }
        /// <summary>
        /// buffDatas is read-only and has no setter, so callers change it with Add or Clear.
        /// protobuf-net adds each incoming entry to the existing list instead of replacing it, so
        /// deserializing into an object that already holds entries appends to them. An empty list
        /// writes nothing, and entries keep their order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBRanDataBuff> _buffDatas = new global::System.Collections.Generic.List<PBRanDataBuff>();
        [global::ProtoBuf.ProtoMember(3, Name=@"buffDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBRanDataBuff> buffDatas
        {
            get { return _buffDatas; }
        }
        /// <summary>
        /// airCraftProduceId and airCraftPos are independent optional ints. A zero in either is not
        /// sent and is indistinguishable from absent.
        /// </summary>
        private int _airCraftProduceId = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"airCraftProduceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int airCraftProduceId
        {
            get { return _airCraftProduceId; }
            set { _airCraftProduceId = value; }
        }
        private int _airCraftPos = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"airCraftPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default (int))]
        public int airCraftPos
        {
            get { return _airCraftPos; }
            set { _airCraftPos = value; }
        }
        /// <summary>
        /// Unknown-field store, handled the same way as in PBAllianceBossBattle.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One entry of PBSubmarine.buffDatas holding four optional ints. No scale or range for
    /// probability, times or value is defined here. Each is sent only when it is nonzero.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBRanDataBuff")]
    public class PBRanDataBuff : global::ProtoBuf.IExtensible
    {
        public PBRanDataBuff() {}

        /// <summary>
        /// dataId on this entry is separate from PBSubmarine.dataId. Both use tag numbers that are
        /// scoped to their own message, so the shared name and tag do not conflict.
        /// </summary>
        private int _dataId = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dataId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int dataId
        {
            get { return _dataId; }
            set { _dataId = value; }
        }
        private int _probability = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"probability", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default (int))]
        public int probability
        {
            get { return _probability; }
            set { _probability = value; }
        }
        private int _times = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int times
        {
            get { return _times; }
            set { _times = value; }
        }
        /// <summary>
        /// The property named value sits beside the setter's implicit value keyword. Inside the
        /// setter, value means the incoming argument, so the assignment stores that argument into
        /// _value as intended.
        /// </summary>
        private int _value = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default (int))]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    #endregion

    #region ipInfoPB
    /// <summary>
    /// Client network details made of three optional strings, each written as a length-prefixed
    /// UTF-8 field. Empty strings are the default and are not written. A reader that gets none of
    /// the tags sees three empty strings.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBIpInfo")]
    public class PBIpInfo : global::ProtoBuf.IExtensible
    {
        public PBIpInfo() {}
        
        /// <summary>
        /// clientIp is stored as free text. Nothing here parses or validates its format.
        /// </summary>
        private string _clientIp = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"clientIp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string clientIp
        {
            get { return _clientIp; }
            set { _clientIp = value; }
        }
        private string _localDns = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"localDns", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string localDns
        {
            get { return _localDns; }
            set { _localDns = value; }
        }
        private string _cdnIp = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cdnIp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string cdnIp
        {
            get { return _cdnIp; }
            set { _cdnIp = value; }
        }
        /// <summary>
        /// Unknown-field store, handled the same way as in PBAllianceBossBattle.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    #endregion

    #region allianceBuildPB

    /// <summary>
    /// Alliance building record that mixes optional scalars, a nested point and three repeated
    /// lists. canLevelUp is declared after marchs but carries the lower tag 8, which shows that the
    /// tag, not source order, sets the wire identity.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAllianceBuild")]
    public class PBAllianceBuild : global::ProtoBuf.IExtensible
    {
        public PBAllianceBuild() {}
        
        /// <summary>
        /// id is a long varint like the alliance ids, and 0 is not written.
        /// </summary>
        private long _id = default(long);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(long))]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// type, dataId and state are raw ints. Their meanings are not defined in this class.
        /// </summary>
        private int _type = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private int _dataId = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"dataId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int dataId
        {
            get { return _dataId; }
            set { _dataId = value; }
        }
        private int _state = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// point is null until set or read from tag 5, and a null value is not written, so readers
        /// must null-check it.
        /// </summary>
        private PBPoint _point = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(PBPoint))]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }
        /// <summary>
        /// power and speed are optional ints. Zero is omitted, and no unit or range is enforced.
        /// </summary>
        private int _power = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }
        private int _speed = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int speed
        {
            get { return _speed; }
            set { _speed = value; }
        }
        /// <summary>
        /// marchs is a read-only repeated field. Deserializing into an existing instance appends
        /// incoming marches to whatever the list already holds, so callers must Clear it first if
        /// they want it replaced.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBAllianceBuildMarch> _marchs = new global::System.Collections.Generic.List<PBAllianceBuildMarch>();
        [global::ProtoBuf.ProtoMember(9, Name=@"marchs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBAllianceBuildMarch> marchs
        {
            get { return _marchs; }
        }
	  
        /// <summary>
        /// canLevelUp defaults to false, and false is not written. A reader therefore sees false
        /// both when the sender said false and when it sent nothing.
        /// </summary>
        private bool _canLevelUp = default(bool);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"canLevelUp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool canLevelUp
        {
            get { return _canLevelUp; }
            set { _canLevelUp = value; }
        }

        /// <summary>
        /// warehouseRes at tag 10 follows the same append-on-read and empty-writes-nothing rules as
        /// marchs.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBNeedResource> _warehouseRes = new global::System.Collections.Generic.List<PBNeedResource>();
		[global::ProtoBuf.ProtoMember(10, Name=@"warehouseRes", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBNeedResource> warehouseRes
		{
			get { return _warehouseRes; }
		}
        /// <summary>
        /// typeMaxLevels is a list, not a map. Duplicate keys sent by a peer are kept as separate
        /// entries in arrival order, and nothing here merges or deduplicates them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBIntKeyValue> _typeMaxLevels = new global::System.Collections.Generic.List<PBIntKeyValue>();
        [global::ProtoBuf.ProtoMember(11, Name=@"typeMaxLevels", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBIntKeyValue> typeMaxLevels
        {
            get { return _typeMaxLevels; }
        }

        /// <summary>
        /// Unknown-field store, handled the same way as in PBAllianceBossBattle.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    #endregion

    #region warehousePB

    /// <summary>
    /// One warehouse event made of a role name, an event type code, three resource amounts and the
    /// name and tag of another alliance. All seven fields are optional, and any that equals its
    /// default of "" or 0 is left off the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBWarehouseEventData")]
    public class PBWarehouseEventData : global::ProtoBuf.IExtensible
    {
        public PBWarehouseEventData() {}
        
        private string _roleName = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string roleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }
        /// <summary>
        /// eventType is a raw int. This class does not define which values exist or which of the
        /// other fields each one uses.
        /// </summary>
        private int _eventType = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"eventType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int eventType
        {
            get { return _eventType; }
            set { _eventType = value; }
        }
        /// <summary>
        /// oil, electric and uranium are longs, so amounts beyond int range fit. Negative amounts
        /// are allowed by the type and cost ten bytes each under TwosComplement.
        /// </summary>
        private long _oil = default(long);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"oil", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(long))]
        public long oil
        {
            get { return _oil; }
            set { _oil = value; }
        }
        private long _electric = default(long);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"electric", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(long))]
        public long electric
        {
            get { return _electric; }
            set { _electric = value; }
        }
        private long _uranium = default(long);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"uranium", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(long))]
        public long uranium
        {
            get { return _uranium; }
            set { _uranium = value; }
        }
        /// <summary>
        /// lostResAllianceName and lostResAllianceTag are plain strings that default to "". They
        /// are not tied to any alliance id in this message.
        /// </summary>
        private string _lostResAllianceName = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"lostResAllianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string lostResAllianceName
        {
            get { return _lostResAllianceName; }
            set { _lostResAllianceName = value; }
        }
        private string _lostResAllianceTag = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"lostResAllianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string lostResAllianceTag
        {
            get { return _lostResAllianceTag; }
            set { _lostResAllianceTag = value; }
        }
        /// <summary>
        /// Unknown-field store, handled the same way as in PBAllianceBossBattle.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    #endregion
    
    /// <summary>
    /// Progress on one PVE stage, keyed by chapterId together with orderId. The other four ints are
    /// optional counters or flags. Each is omitted on the wire when it is zero.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBPVEStageInfo")]
    public class PBPVEStageInfo : global::ProtoBuf.IExtensible
    {
        public PBPVEStageInfo() {}
        
        private int _chapterId = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chapterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int chapterId
        {
            get { return _chapterId; }
            set { _chapterId = value; }
        }
        private int _orderId = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"orderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int orderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }
        /// <summary>
        /// pass and receive are ints rather than bools. Whatever value a peer sends is kept as it
        /// is, and 0 is both the default and the not-sent value.
        /// </summary>
        private int _pass = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pass", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int pass
        {
            get { return _pass; }
            set { _pass = value; }
        }
        private int _receive = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"receive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int receive
        {
            get { return _receive; }
            set { _receive = value; }
        }
        /// <summary>
        /// attackCount and winCount are stored separately. Nothing here keeps winCount at or below
        /// attackCount.
        /// </summary>
        private int _attackCount = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"attackCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int attackCount
        {
            get { return _attackCount; }
            set { _attackCount = value; }
        }
        private int _winCount = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"winCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int winCount
        {
            get { return _winCount; }
            set { _winCount = value; }
        }
        /// <summary>
        /// Unknown-field store, handled the same way as in PBAllianceBossBattle.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    //error
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CErrorCode")]
    public class S2CErrorCode : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Error reply from the server, made of a numeric code, a list of string arguments and an
        /// optional c_msg int. Unlike every other message in this namespace, code is marked
        /// IsRequired and has no DefaultValue. protobuf-net therefore writes it even when it is 0,
        /// so a zero code is present on the wire rather than omitted.
        /// </summary>
        public S2CErrorCode() {}
        
        /// <summary>
        /// Because IsRequired is true, the zero default here is still serialized. This is the one
        /// field in these messages where sending 0 and sending nothing produce different bytes.
        /// </summary>
        private int _code = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// arguments keeps the order in which strings arrive, which matters to any caller that
        /// fills placeholders by position. Like the other read-only lists, it appends on read and
        /// writes nothing when empty.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _arguments = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(2, Name=@"arguments", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> arguments
        {
            get { return _arguments; }
        }
        /// <summary>
        /// c_msg is optional with a default of 0, so unlike code a zero here is not written and
        /// reads back as 0 when absent.
        /// </summary>
        private int _c_msg = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"c_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int c_msg
        {
            get { return _c_msg; }
            set { _c_msg = value; }
        }
        /// <summary>
        /// Unknown-field store, handled the same way as in PBAllianceBossBattle.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
