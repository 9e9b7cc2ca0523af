/*
 * Declares protobuf-net message contracts for alliance boss state, alliance point changes,
 * donations, buff smelting, reward lists and egg gacha tables. Each class only holds state:
 * protobuf-net reads the ProtoMember attributes, matches each wire tag to a property, and fills or
 * reads the backing field through its getter and setter. Optional scalar, string and
 * nested-message properties are skipped on write when they equal their declared default. List
 * properties have no setter, so the serializer appends into the list each instance already owns.
 * Tags that a contract does not declare are kept in that class's extension object rather than
 * dropped.
 */
namespace net_pb
{
	#region Messages
	/// <summary>
	/// Carries a whole-alliance snapshot: one alliance id, a repeated list of per-boss entries, the
	/// current battle if there is one, and a cooldown map. Tags 1 to 4 are the wire contract.
	/// Renumbering a tag or reusing one makes peers built against the old numbering bind those
	/// bytes to the wrong property.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CAllianceBossInfos")]
	[global::System.Serializable]
	public class S2CAllianceBossInfos : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Stays 0 when tag 1 is absent from the input, because protobuf-net only assigns fields it
		/// actually reads.
		/// </summary>
		private long _allianceId;
		/// <summary>
		/// Created once here and never replaced. Deserialization calls Add on this instance, so
		/// reading a second payload into the same object appends to the entries already present
		/// instead of replacing them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBAllianceBossInfo> _allInfos = new global::System.Collections.Generic.List<PBAllianceBossInfo>();
		/// <summary>
		/// Null until a payload carries tag 3, so readers must null-check it before touching battle
		/// data.
		/// </summary>
		private PBAllianceBossBattle _bossBattle;
		private PBIntMap _cdTimes;
		/// <summary>
		/// Filled lazily through GetExtensionObject when the input holds tags this contract does
		/// not declare. Those raw fields are kept and written back out when the object is
		/// serialized again.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
	
		/// <summary>
		/// TwosComplement writes a plain varint: 300 becomes the two bytes 0xAC 0x02, while any
		/// negative value is sign-extended to ten bytes. With IsRequired false and DefaultValue 0,
		/// an id of 0 is left out of the output entirely.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long allianceId
		{
			get { return _allianceId; }
			set { _allianceId = value; }
		}
	
		/// <summary>
		/// Repeated field: each element is written as its own tag-2 entry. An empty list writes
		/// nothing and reads back as an empty list, never null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"allInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBAllianceBossInfo> allInfos
		{
			get { return _allInfos; }
		}
	
		/// <summary>
		/// With DefaultValue(null), a null battle is skipped on write, and the receiver then sees
		/// null rather than an empty battle object.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bossBattle", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public PBAllianceBossBattle bossBattle
		{
			get { return _bossBattle; }
			set { _bossBattle = value; }
		}
	
		/// <summary>
		/// Nested map message on tag 4. Like bossBattle, it is null when the tag is absent and
		/// omitted on write when null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"cdTimes", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public PBIntMap cdTimes
		{
			get { return _cdTimes; }
			set { _cdTimes = value; }
		}
		#region IExtensible Members
		
		/// <summary>
		/// Explicit interface member called by protobuf-net. With createIfMissing false it returns
		/// the stored extension or null. With true it allocates one into extensionObject on first
		/// use, so later calls share that same instance.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// Per-boss variant of the snapshot above, adding bossId at tag 2. Because infos, bossBattle
	/// and cdTimes each sit one tag higher than their counterparts in S2CAllianceBossInfos, bytes
	/// written for one type do not parse correctly as the other.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CAllianceBossInfo")]
	[global::System.Serializable]
	public class S2CAllianceBossInfo : global::ProtoBuf.IExtensible
	{
		private long _allianceId;
		/// <summary>
		/// Reads as 0 both when the sender writes 0 and when it omits the tag, so a boss id of 0
		/// cannot be told apart from an absent one.
		/// </summary>
		private int _bossId;
		/// <summary>
		/// Appended to during deserialization. Clear it first if an instance is reused for another
		/// payload, or the old entries remain in front of the new ones.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBAllianceBossInfo> _infos = new global::System.Collections.Generic.List<PBAllianceBossInfo>();
		private PBAllianceBossBattle _bossBattle;
		private PBIntMap _cdTimes;
		private global::ProtoBuf.IExtension extensionObject;
	
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long allianceId
		{
			get { return _allianceId; }
			set { _allianceId = value; }
		}
	
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"bossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int bossId
		{
			get { return _bossId; }
			set { _bossId = value; }
		}
	
		/// <summary>
		/// Tag 3 here against tag 2 for allInfos in the plural message. Keep that offset in mind
		/// when mapping fields between the two types.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name=@"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBAllianceBossInfo> infos
		{
			get { return _infos; }
		}
	
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bossBattle", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public PBAllianceBossBattle bossBattle
		{
			get { return _bossBattle; }
			set { _bossBattle = value; }
		}
	
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"cdTimes", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public PBIntMap cdTimes
		{
			get { return _cdTimes; }
			set { _cdTimes = value; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// Wraps a single battle message at tag 1. An input without that tag yields an instance whose
	/// bossBattle is null, so a summon reply can arrive with no battle to read.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CAllianceBossSummon")]
	[global::System.Serializable]
	public class S2CAllianceBossSummon : global::ProtoBuf.IExtensible
	{
		private PBAllianceBossBattle _bossBattle;
		private global::ProtoBuf.IExtension extensionObject;
	
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bossBattle", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public PBAllianceBossBattle bossBattle
		{
			get { return _bossBattle; }
			set { _bossBattle = value; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// Same shape and tag number as S2CAllianceBossSummon, so the two are byte-compatible. Which
	/// class a payload becomes depends only on the type the caller hands to the deserializer, not
	/// on anything in the bytes.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CAllianceBossBattle")]
	[global::System.Serializable]
	public class S2CAllianceBossBattle : global::ProtoBuf.IExtensible
	{
		private PBAllianceBossBattle _bossBattle;
		private global::ProtoBuf.IExtension extensionObject;
	
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bossBattle", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public PBAllianceBossBattle bossBattle
		{
			get { return _bossBattle; }
			set { _bossBattle = value; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// Reports one change to an alliance's point total as separate before, change and after values.
	/// The class stores each one independently and does not compute or check any arithmetic
	/// relation among them.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CAllianceActivePoint")]
	[global::System.Serializable]
	public class S2CAllianceActivePoint : global::ProtoBuf.IExtensible
	{
		private long _allianceId;
		private long _changerId;
		private int _changeType;
		private int _beforeValue;
		private int _changeValue;
		private int _afterValue;
		private global::ProtoBuf.IExtension extensionObject;
	
		/// <summary>
		/// IsRequired true with no DefaultValue means this id is written even when it is 0. The
		/// other three allianceId properties in this file are optional and are omitted at 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long allianceId
		{
			get { return _allianceId; }
			set { _allianceId = value; }
		}
	
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"changerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long changerId
		{
			get { return _changerId; }
			set { _changerId = value; }
		}
	
		/// <summary>
		/// Plain int rather than an enum, so any value the sender writes is accepted here
		/// unchecked.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"changeType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int changeType
		{
			get { return _changeType; }
			set { _changeType = value; }
		}
	
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"beforeValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int beforeValue
		{
			get { return _beforeValue; }
			set { _beforeValue = value; }
		}
	
		/// <summary>
		/// Signed int varint: a positive change such as 5 takes one byte, but a negative change
		/// such as -5 takes ten, because TwosComplement sign-extends it to 64 bits before encoding.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"changeValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int changeValue
		{
			get { return _changeValue; }
			set { _changeValue = value; }
		}
	
		/// <summary>
		/// Optional like beforeValue, so an after total of exactly 0 is not written and reads back
		/// as 0 through the field's default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"afterValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int afterValue
		{
			get { return _afterValue; }
			set { _afterValue = value; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// Delta message carrying a single boss entry rather than a list. Its battle property is named
	/// battle, not bossBattle, though it holds the same message type as the other boss messages.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CAllianceBossChange")]
	[global::System.Serializable]
	public class S2CAllianceBossChange : global::ProtoBuf.IExtensible
	{
		private PBAllianceBossInfo _info;
		private PBAllianceBossBattle _battle;
		private PBIntMap _cdTimes;
		private global::ProtoBuf.IExtension extensionObject;
	
		/// <summary>
		/// Each of the three sub-messages here is optional and independently null when its tag is
		/// absent, so a receiver may get any combination of info, battle and cooldowns, including
		/// none.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public PBAllianceBossInfo info
		{
			get { return _info; }
			set { _info = value; }
		}
	
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battle", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public PBAllianceBossBattle battle
		{
			get { return _battle; }
			set { _battle = value; }
		}
	
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cdTimes", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public PBIntMap cdTimes
		{
			get { return _cdTimes; }
			set { _cdTimes = value; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// Keys a damage ranking by alliance, battle, boss and part ids, then lists the rankers at tag
	/// 5. Their order is the order the elements appear on the wire, since the class does no
	/// sorting.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CAllianceBossHurtRank")]
	[global::System.Serializable]
	public class S2CAllianceBossHurtRank : global::ProtoBuf.IExtensible
	{
		private long _allianceId;
		/// <summary>
		/// Optional int like the other ids, so a battle id of 0 is dropped on write and is
		/// indistinguishable from a missing one on read.
		/// </summary>
		private int _battleId;
		private int _bossId;
		private int _partId;
		private readonly global::System.Collections.Generic.List<PBAllianceBossHurtRanker> _hurtRankers = new global::System.Collections.Generic.List<PBAllianceBossHurtRanker>();
		private global::ProtoBuf.IExtension extensionObject;
	
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long allianceId
		{
			get { return _allianceId; }
			set { _allianceId = value; }
		}
	
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int battleId
		{
			get { return _battleId; }
			set { _battleId = value; }
		}
	
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int bossId
		{
			get { return _bossId; }
			set { _bossId = value; }
		}
	
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"partId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int partId
		{
			get { return _partId; }
			set { _partId = value; }
		}
	
		/// <summary>
		/// Getter-only repeated field. Entries accumulate if the same instance is deserialized into
		/// more than once.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, Name=@"hurtRankers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBAllianceBossHurtRanker> hurtRankers
		{
			get { return _hurtRankers; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// Two optional ints and no sub-messages. When both cd and leftTimes are 0, neither is written,
	/// so the message serializes to an empty payload plus any preserved extension fields.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CAllianceDonate")]
	[global::System.Serializable]
	public class S2CAllianceDonate : global::ProtoBuf.IExtensible
	{
		private int _cd;
		private int _leftTimes;
		private global::ProtoBuf.IExtension extensionObject;
	
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int cd
		{
			get { return _cd; }
			set { _cd = value; }
		}
	
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"leftTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int leftTimes
		{
			get { return _leftTimes; }
			set { _leftTimes = value; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// Its only declared member uses tag 2. If a sender writes tag 1, protobuf-net binds it to no
	/// property and keeps it in extensionObject instead.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CSubmarineBuffSmelt")]
	[global::System.Serializable]
	public class S2CSubmarineBuffSmelt : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<PBRanDataBuff> _smeltDatas = new global::System.Collections.Generic.List<PBRanDataBuff>();
		private global::ProtoBuf.IExtension extensionObject;
	
		/// <summary>
		/// Each smelt entry is a length-prefixed nested message under tag 2, added to the list in
		/// wire order.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"smeltDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBRanDataBuff> smeltDatas
		{
			get { return _smeltDatas; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// Container for a repeated list of S2CThirtyDayReward at tag 1. Deserializing adds each
	/// element in the order it appears on the wire.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CThirtyDayRewardInto")]
	[global::System.Serializable]
	public class S2CThirtyDayRewardInto : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<S2CThirtyDayReward> _thirtyDayRewardList = new global::System.Collections.Generic.List<S2CThirtyDayReward>();
		private global::ProtoBuf.IExtension extensionObject;
	
		[global::ProtoBuf.ProtoMember(1, Name=@"thirtyDayRewardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<S2CThirtyDayReward> thirtyDayRewardList
		{
			get { return _thirtyDayRewardList; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// Describes one gacha box entry as seven ints plus two strings. The strings start as
	/// string.Empty, so a reader sees an empty string rather than null when their tags are missing.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CEggBoxGacha")]
	[global::System.Serializable]
	public class S2CEggBoxGacha : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _order;
		/// <summary>
		/// Held as raw text. The class does no parsing or validation, so its format is whatever the
		/// sender puts in it.
		/// </summary>
		private string _startTime = string.Empty;
		private int _contentId;
		private string _workServer = string.Empty;
		private int _startdown;
		private int _continueTime;
		private int _show;
		private int _ifBoxGacha;
		private global::ProtoBuf.IExtension extensionObject;
	
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
	
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int order
		{
			get { return _order; }
			set { _order = value; }
		}
	
		/// <summary>
		/// DefaultValue("") with IsRequired false: an empty string is omitted on write and comes
		/// back as string.Empty, which matches the field initializer, so a round trip keeps the
		/// value unchanged.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string startTime
		{
			get { return _startTime; }
			set { _startTime = value; }
		}
	
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"contentId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int contentId
		{
			get { return _contentId; }
			set { _contentId = value; }
		}
	
		/// <summary>
		/// Same empty-string rule as startTime, applied at tag 5.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"workServer", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string workServer
		{
			get { return _workServer; }
			set { _workServer = value; }
		}
	
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"startdown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int startdown
		{
			get { return _startdown; }
			set { _startdown = value; }
		}
	
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"continueTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int continueTime
		{
			get { return _continueTime; }
			set { _continueTime = value; }
		}
	
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"show", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int show
		{
			get { return _show; }
			set { _show = value; }
		}
	
		/// <summary>
		/// Carried as an int rather than a bool. The class accepts any value, not only 0 and 1.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"ifBoxGacha", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ifBoxGacha
		{
			get { return _ifBoxGacha; }
			set { _ifBoxGacha = value; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// Wraps a list of the entries above so a whole table travels in one message. Each element is
	/// length-prefixed under tag 1.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CEggBoxGachas")]
	[global::System.Serializable]
	public class S2CEggBoxGachas : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<S2CEggBoxGacha> _gachas = new global::System.Collections.Generic.List<S2CEggBoxGacha>();
		private global::ProtoBuf.IExtension extensionObject;
	
		[global::ProtoBuf.ProtoMember(1, Name=@"gachas", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<S2CEggBoxGacha> gachas
		{
			get { return _gachas; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// One prize row. The probability is stored as a raw int, with no scale or range enforced by
	/// this class.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CEggBigPrize")]
	[global::System.Serializable]
	public class S2CEggBigPrize : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _contentId;
		private int _order;
		private int _boxId;
		private int _probability;
		private global::ProtoBuf.IExtension extensionObject;
	
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
	
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"contentId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int contentId
		{
			get { return _contentId; }
			set { _contentId = value; }
		}
	
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int order
		{
			get { return _order; }
			set { _order = value; }
		}
	
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"boxId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int boxId
		{
			get { return _boxId; }
			set { _boxId = value; }
		}
	
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"probability", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int probability
		{
			get { return _probability; }
			set { _probability = value; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// List wrapper for prize rows. Like the other wrappers it has no setter, so callers fill it
	/// with Add and empty it with Clear.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CEggBigPrizes")]
	[global::System.Serializable]
	public class S2CEggBigPrizes : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<S2CEggBigPrize> _bigPrizes = new global::System.Collections.Generic.List<S2CEggBigPrize>();
		private global::ProtoBuf.IExtension extensionObject;
	
		[global::ProtoBuf.ProtoMember(1, Name=@"bigPrizes", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<S2CEggBigPrize> bigPrizes
		{
			get { return _bigPrizes; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// Shares the id, order, contentId and probability fields with the prize row but not their
	/// tags: order is tag 2 here and tag 3 in S2CEggBigPrize, so the two rows are not
	/// interchangeable on the wire.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CEggGoldNew")]
	[global::System.Serializable]
	public class S2CEggGoldNew : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _order;
		private int _contentId;
		private int _price;
		private int _probability;
		private int _priceType;
		private global::ProtoBuf.IExtension extensionObject;
	
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
	
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int order
		{
			get { return _order; }
			set { _order = value; }
		}
	
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"contentId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int contentId
		{
			get { return _contentId; }
			set { _contentId = value; }
		}
	
		/// <summary>
		/// Price and priceType are separate optional ints. A price of 0 is dropped from the output
		/// and reads back as 0 through the default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int price
		{
			get { return _price; }
			set { _price = value; }
		}
	
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"probability", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int probability
		{
			get { return _probability; }
			set { _probability = value; }
		}
	
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"priceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int priceType
		{
			get { return _priceType; }
			set { _priceType = value; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// Repeated tag-1 list of the rows above. It is empty rather than null when the payload
	/// contains none.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CEggGoldNews")]
	[global::System.Serializable]
	public class S2CEggGoldNews : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<S2CEggGoldNew> _goldNews = new global::System.Collections.Generic.List<S2CEggGoldNew>();
		private global::ProtoBuf.IExtension extensionObject;
	
		[global::ProtoBuf.ProtoMember(1, Name=@"goldNews", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<S2CEggGoldNew> goldNews
		{
			get { return _goldNews; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// Largest row in the file: nine optional ints at tags 1 to 9. An instance with every field at
	/// 0 serializes to zero bytes apart from any extension data.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CEgg")]
	[global::System.Serializable]
	public class S2CEgg : global::ProtoBuf.IExtensible
	{
		private int _id;
		private int _order;
		private int _contentId;
		private int _itemType;
		private int _itemId;
		private int _quantity;
		private int _eggProbability;
		private int _limitNum;
		private int _eggLevel;
		private global::ProtoBuf.IExtension extensionObject;
	
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
	
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int order
		{
			get { return _order; }
			set { _order = value; }
		}
	
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"contentId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int contentId
		{
			get { return _contentId; }
			set { _contentId = value; }
		}
	
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int itemType
		{
			get { return _itemType; }
			set { _itemType = value; }
		}
	
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int itemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}
	
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int quantity
		{
			get { return _quantity; }
			set { _quantity = value; }
		}
	
		/// <summary>
		/// Raw int with no range or scale applied here, unlike nothing else in the row: every
		/// property of this class stores exactly what is read.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"eggProbability", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int eggProbability
		{
			get { return _eggProbability; }
			set { _eggProbability = value; }
		}
	
		/// <summary>
		/// No cap is applied here; the class stores whatever count is sent, including negative
		/// values.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"limitNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int limitNum
		{
			get { return _limitNum; }
			set { _limitNum = value; }
		}
	
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"eggLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int eggLevel
		{
			get { return _eggLevel; }
			set { _eggLevel = value; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	
	/// <summary>
	/// Final list wrapper. Reading into a reused instance appends eggs after the existing ones, so
	/// clear it first when a fresh table is wanted.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"S2CEggEggs")]
	[global::System.Serializable]
	public class S2CEggEggs : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<S2CEgg> _eggs = new global::System.Collections.Generic.List<S2CEgg>();
		private global::ProtoBuf.IExtension extensionObject;
	
		[global::ProtoBuf.ProtoMember(1, Name=@"eggs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<S2CEgg> eggs
		{
			get { return _eggs; }
		}
		#region IExtensible Members
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		#endregion
	}
	#endregion
}
