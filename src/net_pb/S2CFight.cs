/*
 * Declares the protobuf-net message contracts for rankings, fight replays, aircraft carriers and
 * battle plane placement. The warnings for missing XML docs, obsolete members and CLS attributes
 * are off for the whole set and restored after it. A fight arrives as one S2CFightResult. It nests
 * two S2CFightTeam sides of S2CFightMember entries, an S2CFightResultShow with a S2CFightReward
 * per side, and a list of S2CFightScript rounds split into S2COneFightScript actions whose effects
 * are S2CFightMemberChange and S2CFightMemberAttribChange records. The classes hold no logic:
 * protobuf-net maps each ProtoMember tag to a property, fills getter-only lists by adding to them,
 * and keeps unknown tags in each object's extensionObject. Only the tag numbers go on the wire, so
 * they must match the sender's schema.
 */
#pragma warning disable CS1591, CS0612, CS3021
#region Designer generated code

using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{

    /// <summary>
    /// Two lists of the same element type under tags 1 and 2. A reader tells userRankings from
    /// allianceRankings only by the tag, so swapping the two numbers would silently swap the lists.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CRankings")]
    public  class S2CRankings : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds fields read from the wire whose tags this class does not declare. It stays null
        /// until protobuf-net asks for it with createIfMissing true, and the fields it holds are
        /// written back out when the object is serialized again, so they survive a read and
        /// re-write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Created here and never replaced. With no setter, protobuf-net deserializes by calling
        /// Add on this instance, so reading into an object that already has entries appends rather
        /// than replaces. An empty list writes nothing, and a reader that gets no tag 1 still sees
        /// an empty list, never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<S2CRanking> _userRankings = new global::System.Collections.Generic.List<S2CRanking>();
        /// <summary>
        /// Each element goes out as its own length-delimited field with tag 1, in list order. The
        /// reader rebuilds the list in the order the sender added entries.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"userRankings", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CRanking> userRankings
        {
            get { return _userRankings; }
        }

        private readonly global::System.Collections.Generic.List<S2CRanking> _allianceRankings = new global::System.Collections.Generic.List<S2CRanking>();
        [global::ProtoBuf.ProtoMember(2, Name = @"allianceRankings", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CRanking> allianceRankings
        {
            get { return _allianceRankings; }
        }

        /// <summary>
        /// Explicit IExtensible implementation that protobuf-net calls.
        /// Extensible.GetExtensionObject creates the backing store only when createIfMissing is
        /// true and it is still null; otherwise it returns the current value, which may be null.
        /// The same pattern closes every class in this file.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A single required int paired with a list. Because myRanking is required, it is written even
    /// when it is 0, unlike the optional ints elsewhere in this file, which are skipped at their
    /// default.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CRankingDetail")]
    public  class S2CRankingDetail : global::ProtoBuf.IExtensible
    {
        private int _myRanking;
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// TwosComplement is a plain varint. Values from 0 to 127 take one byte, but any negative
        /// int, -1 for example, is sign-extended to 64 bits and takes ten bytes. Changing the data
        /// format of a member changes its wire encoding and breaks agreement with the sender.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"myRanking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int myRanking
        {
            get { return _myRanking; }
            set { _myRanking = value; }
        }

        /// <summary>
        /// Same getter-only pattern as the ranking lists: entries are appended on read, and the
        /// list is empty rather than null when tag 2 is absent.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBRanker> _ranker = new global::System.Collections.Generic.List<PBRanker>();
        [global::ProtoBuf.ProtoMember(2, Name = @"ranker", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBRanker> ranker
        {
            get { return _ranker; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }

    /// <summary>
    /// Top-level fight record: two sides, a required outcome, the per-round scripts, and one more
    /// script under tag 6. That script is kept in its own member rather than in the tag 4 list.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CFightResult")]
    public  class S2CFightResult : global::ProtoBuf.IExtensible
    {

        private S2CFightTeam _attaker;
        /// <summary>
        /// Optional message with DefaultValue(null). When the property is null nothing is written
        /// for tag 1, and a reader that gets no tag 1 leaves it null, so code reading attaker or
        /// defender has to handle null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"attaker", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public S2CFightTeam attaker
        {
            get { return _attaker; }
            set { _attaker = value; }
        }

        private S2CFightTeam _defender;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"defender", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public S2CFightTeam defender
        {
            get { return _defender; }
            set { _defender = value; }
        }

        private S2CFightResultShow _result;
        /// <summary>
        /// The only member of this class declared required. The two teams and submarineScript are
        /// optional and can come back null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public S2CFightResultShow result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Rounds arrive as repeated tag 4 entries in send order. Nothing here sorts by
        /// S2CFightScript.round, so a reader that needs round order depends on the sender's order
        /// or sorts on its own.
        /// </summary>
        private readonly global::System.Collections.Generic.List<S2CFightScript> _script = new global::System.Collections.Generic.List<S2CFightScript>();
        [global::ProtoBuf.ProtoMember(4, Name = @"script", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CFightScript> script
        {
            get { return _script; }
        }

        /// <summary>
        /// A List, not a dictionary: if the sender repeats a key, each entry is kept, in arrival
        /// order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBLongIntKeyValue> _roleLoy = new global::System.Collections.Generic.List<PBLongIntKeyValue>();
        [global::ProtoBuf.ProtoMember(5, Name = @"roleLoy", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBLongIntKeyValue> roleLoy
        {
            get { return _roleLoy; }
        }

        private S2CFightScript _submarineScript;
        /// <summary>
        /// Uses the same S2CFightScript type as the script list but a separate tag, so it never
        /// shows up among the entries of script; null when tag 6 is absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"submarineScript", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public S2CFightScript submarineScript
        {
            get { return _submarineScript; }
            set { _submarineScript = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Outcome plus the reward for each side. The bool is required, so false is written explicitly,
    /// while each side's S2CFightReward is optional and stays null when that side has nothing on
    /// the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CFightResultShow")]
    public  class S2CFightResultShow : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Same contract Name, result, as the member holding this object in S2CFightResult. Names
        /// do not go on the wire, so only tag 1 of this class matters here.
        /// </summary>
        private bool _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        private S2CFightReward _attacker;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"attacker", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public S2CFightReward attacker
        {
            get { return _attacker; }
            set { _attacker = value; }
        }

        private S2CFightReward _defender;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"defender", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public S2CFightReward defender
        {
            get { return _defender; }
            set { _defender = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// exp is a required int written even when 0. rewards is optional and may be null. lost is
    /// empty, never null, when no tag 3 entries arrive.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CFightReward")]
    public  class S2CFightReward : global::ProtoBuf.IExtensible
    {

        private int _exp;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private PBRewardList _rewards;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"rewards", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public PBRewardList rewards
        {
            get { return _rewards; }
            set { _rewards = value; }
        }

        /// <summary>
        /// PBIntKeyValue entries kept as a List, so repeated keys stay as separate entries in
        /// arrival order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBIntKeyValue> _lost = new global::System.Collections.Generic.List<PBIntKeyValue>();
        [global::ProtoBuf.ProtoMember(3, Name = @"lost", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBIntKeyValue> lost
        {
            get { return _lost; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One side of a fight: required hp and currentHp, optional descriptive fields, and the member
    /// and roleId lists. Each optional field's initializer equals its DefaultValue, so a field
    /// holding that value is left off the wire and comes back as the same value on read.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CFightTeam")]
    public class S2CFightTeam : global::ProtoBuf.IExtensible
    {

        private readonly global::System.Collections.Generic.List<S2CFightMember> _member = new global::System.Collections.Generic.List<S2CFightMember>();
        [global::ProtoBuf.ProtoMember(1, Name = @"member", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CFightMember> member
        {
            get { return _member; }
        }

        /// <summary>
        /// Both hp and currentHp are required and written even when 0. Nothing here keeps currentHp
        /// within 0 to hp, and a ratio such as currentHp / hp in int arithmetic throws when hp is 0
        /// and truncates otherwise, so 30 / 100 gives 0.
        /// </summary>
        private int _hp;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int hp
        {
            get { return _hp; }
            set { _hp = value; }
        }

        private int _currentHp;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"currentHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currentHp
        {
            get { return _currentHp; }
            set { _currentHp = value; }
        }

        /// <summary>
        /// The initializer has to equal the DefaultValue attribute. protobuf-net omits the field
        /// when the value matches DefaultValue, and the reader then keeps whatever the initializer
        /// set, so if the two differ a value equal to DefaultValue would change on a round trip.
        /// </summary>
        private int _prieId = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"prieId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int prieId
        {
            get { return _prieId; }
            set { _prieId = value; }
        }

        /// <summary>
        /// Not marked packed, so each long is written as its own tag 5 varint. Ids are 64-bit, and
        /// a negative one costs ten bytes like any TwosComplement negative.
        /// </summary>
        private readonly global::System.Collections.Generic.List<long> _roleId = new global::System.Collections.Generic.List<long>();
        [global::ProtoBuf.ProtoMember(5, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<long> roleId
        {
            get { return _roleId; }
        }

        /// <summary>
        /// Starts as the empty string, matching DefaultValue(""), so an empty name is not written.
        /// A fresh instance read without tag 6 returns "" rather than null.
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The contract Name starts with a capital letter unlike its neighbours. Only tag 7 reaches
        /// the wire, so the spelling affects schema text, not decoding.
        /// </summary>
        private string _AllianceName = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"AllianceName", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string AllianceName
        {
            get { return _AllianceName; }
            set { _AllianceName = value; }
        }

        private int _level = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// exp is 64-bit while addExp is 32-bit. In C#, long plus int promotes to long, so exp +
        /// addExp does not wrap at the int range.
        /// </summary>
        private long _exp = default(long);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(long))]
        public long exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private int _addExp = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"addExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int addExp
        {
            get { return _addExp; }
            set { _addExp = value; }
        }
        /// <summary>
        /// avatar and avatarCustom are separate optional strings under tags 11 and 12, each skipped
        /// when empty and read back as "" when absent.
        /// </summary>
        private string _avatar = "";
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"avatar", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }
        private string _avatarCustom = "";
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string avatarCustom
        {
            get { return _avatarCustom; }
            set { _avatarCustom = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One slot in a team. pos, troopId, num and isShare are required and always written; level and
    /// the three strings are optional and default to 0 and empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CFightMember")]
    public  class S2CFightMember : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Required and written even when 0. It is the same kind of int that S2CFightMemberChange
        /// uses together with isAttacker.
        /// </summary>
        private int _pos;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private int _troopId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"troopId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int troopId
        {
            get { return _troopId; }
            set { _troopId = value; }
        }

        private int _num;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }

        /// <summary>
        /// Required bool, so false is written explicitly instead of being left off.
        /// </summary>
        private bool _isShare;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"isShare", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isShare
        {
            get { return _isShare; }
            set { _isShare = value; }
        }

        private int _level = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private string _avatar = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"avatar", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }
        private string _avatarCustom = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string avatarCustom
        {
            get { return _avatarCustom; }
            set { _avatarCustom = value; }
        }
        /// <summary>
        /// Optional like the avatar strings: empty is not sent and reads back as "".
        /// </summary>
        private string _label = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"label", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string label
        {
            get { return _label; }
            set { _label = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One round. bufferSummary, oneScript and bufferEnd are three lists told apart only by tags 2,
    /// 3 and 4. bufferSummary and bufferEnd share one element type, so swapping their tags would
    /// swap their contents without any decode error. Each list keeps its own element order.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CFightScript")]
    public  class S2CFightScript : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Required, so round 0 is still written; nothing in this class ties it to the entry's
        /// position in S2CFightResult.script.
        /// </summary>
        private int _round;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"round", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int round
        {
            get { return _round; }
            set { _round = value; }
        }

        private readonly global::System.Collections.Generic.List<S2CFightMemberChange> _bufferSummary = new global::System.Collections.Generic.List<S2CFightMemberChange>();
        [global::ProtoBuf.ProtoMember(2, Name = @"bufferSummary", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CFightMemberChange> bufferSummary
        {
            get { return _bufferSummary; }
        }

        private readonly global::System.Collections.Generic.List<S2COneFightScript> _oneScript = new global::System.Collections.Generic.List<S2COneFightScript>();
        [global::ProtoBuf.ProtoMember(3, Name = @"oneScript", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2COneFightScript> oneScript
        {
            get { return _oneScript; }
        }

        private readonly global::System.Collections.Generic.List<S2CFightMemberChange> _bufferEnd = new global::System.Collections.Generic.List<S2CFightMemberChange>();
        [global::ProtoBuf.ProtoMember(4, Name = @"bufferEnd", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CFightMemberChange> bufferEnd
        {
            get { return _bufferEnd; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A single action: one attaker change, declared required, plus any number of defender changes
    /// and a bufferSummary list, both of which may be empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2COneFightScript")]
    public  class S2COneFightScript : global::ProtoBuf.IExtensible
    {

        private S2CFightMemberChange _attaker;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"attaker", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public S2CFightMemberChange attaker
        {
            get { return _attaker; }
            set { _attaker = value; }
        }

        /// <summary>
        /// Several defenders per action are possible; an empty list encodes to nothing on the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<S2CFightMemberChange> _defender = new global::System.Collections.Generic.List<S2CFightMemberChange>();
        [global::ProtoBuf.ProtoMember(2, Name = @"defender", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CFightMemberChange> defender
        {
            get { return _defender; }
        }

        private readonly global::System.Collections.Generic.List<S2CFightMemberChange> _bufferSummary = new global::System.Collections.Generic.List<S2CFightMemberChange>();
        [global::ProtoBuf.ProtoMember(3, Name = @"bufferSummary", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CFightMemberChange> bufferSummary
        {
            get { return _bufferSummary; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Identifies the affected member only by the isAttacker flag and pos. It holds no reference to
    /// an S2CFightMember object, so matching it to a team entry has to go through those two fields.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CFightMemberChange")]
    public  class S2CFightMemberChange : global::ProtoBuf.IExtensible
    {

        private bool _isAttacker;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"isAttacker", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isAttacker
        {
            get { return _isAttacker; }
            set { _isAttacker = value; }
        }

        private int _pos;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// Required bool, written even when false.
        /// </summary>
        private bool _isDead;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"isDead", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isDead
        {
            get { return _isDead; }
            set { _isDead = value; }
        }

        /// <summary>
        /// Repeated tag 4 entries of S2CFightMemberAttribChange, empty rather than null when none
        /// are sent.
        /// </summary>
        private readonly global::System.Collections.Generic.List<S2CFightMemberAttribChange> _attChange = new global::System.Collections.Generic.List<S2CFightMemberAttribChange>();
        [global::ProtoBuf.ProtoMember(4, Name = @"attChange", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CFightMemberAttribChange> attChange
        {
            get { return _attChange; }
        }

        /// <summary>
        /// Unpacked int list, one tag 5 varint per entry. newBuffer and oldBuffer sit under tags 5
        /// and 6, and nothing here stops the same id appearing in both or twice in one list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _newBuffer = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(5, Name = @"newBuffer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> newBuffer
        {
            get { return _newBuffer; }
        }

        private readonly global::System.Collections.Generic.List<int> _oldBuffer = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(6, Name = @"oldBuffer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> oldBuffer
        {
            get { return _oldBuffer; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Only type is required. Every other field is optional with default false or 0, and a field
    /// equal to its default is not written, so a reader cannot tell an explicit 0 or false from an
    /// absent one.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CFightMemberAttribChange")]
    public  class S2CFightMemberAttribChange : global::ProtoBuf.IExtensible
    {

        private int _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private bool _miss = default(bool);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"miss", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool miss
        {
            get { return _miss; }
            set { _miss = value; }
        }

        private int _attribId = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"attribId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int attribId
        {
            get { return _attribId; }
            set { _attribId = value; }
        }

        /// <summary>
        /// attribValue and numChange are signed ints; negatives are accepted but cost ten bytes
        /// each under TwosComplement.
        /// </summary>
        private int _attribValue = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"attribValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int attribValue
        {
            get { return _attribValue; }
            set { _attribValue = value; }
        }

        private int _numChange = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"numChange", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int numChange
        {
            get { return _numChange; }
            set { _numChange = value; }
        }

        private int _buffDataId = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"buffDataId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int buffDataId
        {
            get { return _buffDataId; }
            set { _buffDataId = value; }
        }

        /// <summary>
        /// Optional bool: true is written under tag 7, false is left off and reads back as false.
        /// </summary>
        private bool _camouflage = default(bool);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"camouflage", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool camouflage
        {
            get { return _camouflage; }
            set { _camouflage = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds one repeated tag 1 list. A message with no entries decodes to an empty list, not null.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CRoleAirCraftCarrier")]
    public class S2CRoleAirCraftCarrier : global::ProtoBuf.IExtensible
    {

        private readonly global::System.Collections.Generic.List<S2CAirCraftCarrier> _airCraftCarrier = new global::System.Collections.Generic.List<S2CAirCraftCarrier>();
        [global::ProtoBuf.ProtoMember(1, Name = @"airCraftCarrier", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CAirCraftCarrier> airCraftCarrier
        {
            get { return _airCraftCarrier; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Tags 1 through 10 are required, apart from the two lists at 7 and 8. Tags 11 to 14 are
    /// optional ints skipped when 0 and read back as 0 when absent.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CAirCraftCarrier")]
    public  class S2CAirCraftCarrier : global::ProtoBuf.IExtensible
    {

        private int _produceId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"produceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int produceId
        {
            get { return _produceId; }
            set { _produceId = value; }
        }

        private int _infoId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"infoId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int infoId
        {
            get { return _infoId; }
            set { _infoId = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// 64-bit and required, so it is written even when 0; mixing it with int values promotes
        /// the result to long.
        /// </summary>
        private long _exp;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private int _state;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private int _skillPoint;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"skillPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int skillPoint
        {
            get { return _skillPoint; }
            set { _skillPoint = value; }
        }

        /// <summary>
        /// Same element type as S2CBattlePlaneArrange.info, kept as a List filled by Add on read.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBIntPlaneInfo> _battlePlane = new global::System.Collections.Generic.List<PBIntPlaneInfo>();
        [global::ProtoBuf.ProtoMember(7, Name = @"battlePlane", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBIntPlaneInfo> battlePlane
        {
            get { return _battlePlane; }
        }

        /// <summary>
        /// Key-value pairs kept as a List, so duplicates and order from the sender are preserved.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBIntKeyValue> _skill = new global::System.Collections.Generic.List<PBIntKeyValue>();
        [global::ProtoBuf.ProtoMember(8, Name = @"skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBIntKeyValue> skill
        {
            get { return _skill; }
        }

        /// <summary>
        /// currentHp is required but maxHp (tag 14) is optional with default 0. An absent maxHp
        /// reads back as 0, so a currentHp / maxHp ratio has to allow for a zero divisor.
        /// </summary>
        private int _currentHp;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"currentHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currentHp
        {
            get { return _currentHp; }
            set { _currentHp = value; }
        }

        private int _formationId;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"formationId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int formationId
        {
            get { return _formationId; }
            set { _formationId = value; }
        }

        /// <summary>
        /// needTime, lastLoginLevel, colorQuality and maxHp share one rule: 0 is not sent and a
        /// missing tag leaves 0.
        /// </summary>
        private int _needTime = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"needTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int needTime
        {
            get { return _needTime; }
            set { _needTime = value; }
        }

        private int _lastLoginLevel = default(int);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"lastLoginLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int lastLoginLevel
        {
            get { return _lastLoginLevel; }
            set { _lastLoginLevel = value; }
        }

        private int _colorQuality = default(int);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"colorQuality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int colorQuality
        {
            get { return _colorQuality; }
            set { _colorQuality = value; }
        }

        private int _maxHp = default(int);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"maxHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int maxHp
        {
            get { return _maxHp; }
            set { _maxHp = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Pairs a carrier id with one PBIntPlaneInfo, the same element type that
    /// S2CAirCraftCarrier.battlePlane holds. Both members are declared required.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBattlePlaneArrange")]
    public class S2CBattlePlaneArrange : global::ProtoBuf.IExtensible
    {

        private int _airCraftCarrierId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"airCraftCarrierId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int airCraftCarrierId
        {
            get { return _airCraftCarrierId; }
            set { _airCraftCarrierId = value; }
        }

        /// <summary>
        /// A reference member with no initializer, so it is null on a new instance until set or
        /// read from tag 2.
        /// </summary>
        private PBIntPlaneInfo _info;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PBIntPlaneInfo info
        {
            get { return _info; }
            set { _info = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}

#endregion
#pragma warning restore CS1591, CS0612, CS3021
