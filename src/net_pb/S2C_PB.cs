/*
 * Message contracts that protobuf-net maps to and from the protocol buffer wire format. Each class
 * binds its properties to fixed tag numbers through ProtoMember attributes, and those tags, not
 * property order or names, are what travel on the wire. Several classes only wrap a repeated list
 * of another class here: S2CMinWonderInfos, S2CTunTables, S2CTurnChests, S2CItemInfos, S2CPays and
 * S2CPayRewards. Every class implements IExtensible, so fields whose tags it does not declare are
 * kept in a per-instance extension object rather than dropped. The classes hold plain data with no
 * behavior and no call order beyond setting properties before serializing.
 */
namespace net_pb {
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using ProtoBuf;

	/// <summary>
	/// The Name in ProtoContract is the message name used when a schema is produced from these
	/// classes. It does not affect the bytes written. This contract declares only tags 1 and 4.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"S2CNewWishInfo")]
	[global::System.Serializable]
	public class S2CNewWishInfo : IExtensible {

		private int _location;
		/// <summary>
		/// IsRequired = true makes the serializer write this value even when it is 0.
		/// TwosComplement encodes it as a plain varint: 300 takes two bytes, but any negative value
		/// such as -1 takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"location", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int location {
			get { return _location; }
			set { _location = value; }
		}

		private PBReward _reward;
		/// <summary>
		/// This is an optional reference with a null default, so a null reward is not written. A
		/// message without tag 4 leaves the property null after reading, and readers must check for
		/// that.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(PBReward))]
		public PBReward reward {
			get { return _reward; }
			set { _reward = value; }
		}
		/// <summary>
		/// Storage for fields read from the wire whose tags this class does not declare. It stays
		/// null until the library asks for it with createIfMissing set.
		/// </summary>
		private IExtension extensionObject;
		/// <summary>
		/// Explicit interface implementation, so the extension data is reachable only through
		/// IExtensible. It hands the field by ref so the helper can create and store the object on
		/// first use.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// This contract shares tag 1 with S2CNewWishInfo but puts two ints at tags 2 and 3 instead of
	/// a nested value at tag 4. Bytes of one read as the other put the unmatched tags into the
	/// extension object.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"S2CNewWishInfoNew")]
	[global::System.Serializable]
	public class S2CNewWishInfoNew : IExtensible {

		private int _location;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"location", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int location {
			get { return _location; }
			set { _location = value; }
		}

		private int _itemId;
		/// <summary>
		/// With IsRequired = false and DefaultValue 0, a zero itemId is not written. A receiver
		/// therefore sees 0 both when the sender set 0 and when the field was absent.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int itemId {
			get { return _itemId; }
			set { _itemId = value; }
		}

		private int _itemNum;
		/// <summary>
		/// This follows the same optional rule as itemId. A negative count would still encode in
		/// ten bytes, so the optional flag saves space only for zero.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"itemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int itemNum {
			get { return _itemNum; }
			set { _itemNum = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The contract combines a required id, a required nested point and an optional int state.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"S2CMinWonderInfo")]
	[global::System.Serializable]
	public class S2CMinWonderInfo : IExtensible {

		private int _wonderId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"wonderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int wonderId {
			get { return _wonderId; }
			set { _wonderId = value; }
		}

		private PBPoint _wonderPoint;
		/// <summary>
		/// Unlike reward in S2CNewWishInfo, this reference is marked required and has no
		/// DefaultValue. The contract does not treat it as optional.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"wonderPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PBPoint wonderPoint {
			get { return _wonderPoint; }
			set { _wonderPoint = value; }
		}

		private int _state;
		/// <summary>
		/// The value is optional with default 0, so a state of 0 produces no bytes and reads back
		/// as 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int state {
			get { return _state; }
			set { _state = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// This wrapper exists so a repeated list of S2CMinWonderInfo can travel as one message.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"S2CMinWonderInfos")]
	[global::System.Serializable]
	public class S2CMinWonderInfos : IExtensible {

		/// <summary>
		/// The list is readonly and created inline, so it is never null and has no setter.
		/// protobuf-net adds decoded items to the existing list through the getter. Merging into an
		/// instance that already holds 2 items, from bytes carrying 3, leaves 5.
		/// </summary>
		private readonly List<S2CMinWonderInfo> _minWonders = new List<S2CMinWonderInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"minWonders", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<S2CMinWonderInfo> minWonders {
			get { return _minWonders; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The wrapper carries a repeated list of S2CTunTable under tag 1.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"S2CTunTables")]
	[global::System.Serializable]
	public class S2CTunTables : IExtensible {

		/// <summary>
		/// An empty list writes nothing, so an empty S2CTunTables serializes to zero bytes. It
		/// reads back as an instance whose list is empty rather than null.
		/// </summary>
		private readonly List<S2CTunTable> _tunTable = new List<S2CTunTable>();
		[global::ProtoBuf.ProtoMember(1, Name=@"tunTable", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<S2CTunTable> tunTable {
			get { return _tunTable; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// All four fields are required, so each is written even when 0. A zero field still costs one
	/// tag byte and one value byte.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"S2CTunTable")]
	[global::System.Serializable]
	public class S2CTunTable : IExtensible {

		private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id {
			get { return _id; }
			set { _id = value; }
		}

		private int _ifchest;
		/// <summary>
		/// The field is an int on the wire, not a bool. The contract accepts any int value here,
		/// not just 0 and 1.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ifchest", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ifchest {
			get { return _ifchest; }
			set { _ifchest = value; }
		}

		private int _itemId;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int itemId {
			get { return _itemId; }
			set { _itemId = value; }
		}

		private int _commonNum;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"commonNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int commonNum {
			get { return _commonNum; }
			set { _commonNum = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The wrapper carries a repeated list of S2CTurnChest under tag 1.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"S2CTurnChests")]
	[global::System.Serializable]
	public class S2CTurnChests : IExtensible {

		private readonly List<S2CTurnChest> _turnChest = new List<S2CTurnChest>();
		[global::ProtoBuf.ProtoMember(1, Name=@"turnChest", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<S2CTurnChest> turnChest {
			get { return _turnChest; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The contract mixes required scalars and a string with two repeated lists of PBIntKeyValue.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"S2CTurnChest")]
	[global::System.Serializable]
	public class S2CTurnChest : IExtensible {

		private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id {
			get { return _id; }
			set { _id = value; }
		}

		private int _quality;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int quality {
			get { return _quality; }
			set { _quality = value; }
		}

		/// <summary>
		/// This required string has no initializer, so it is null on a new instance until it is set
		/// or read from the wire.
		/// </summary>
		private string _chestRes;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"chestRes", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string chestRes {
			get { return _chestRes; }
			set { _chestRes = value; }
		}

		/// <summary>
		/// Items keep the order in which they appear on the wire. Each item is written under tag 4
		/// in turn.
		/// </summary>
		private readonly List<PBIntKeyValue> _showGold = new List<PBIntKeyValue>();
		[global::ProtoBuf.ProtoMember(4, Name=@"showGold", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<PBIntKeyValue> showGold {
			get { return _showGold; }
		}

		private readonly List<PBIntKeyValue> _showGoldHigh = new List<PBIntKeyValue>();
		/// <summary>
		/// This list is separate from showGold under its own tag 5. The contract does not tie the
		/// two lists together, so their lengths need not match.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, Name=@"showGoldHigh", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<PBIntKeyValue> showGoldHigh {
			get { return _showGoldHigh; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The wrapper carries a repeated list of S2CItemInfo under tag 1.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"S2CItemInfos")]
	[global::System.Serializable]
	public class S2CItemInfos : IExtensible {

		private readonly List<S2CItemInfo> _itemInfos = new List<S2CItemInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"itemInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<S2CItemInfo> itemInfos {
			get { return _itemInfos; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Every field here is a required int, so all four tags are written for each item even when the
	/// value is zero.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"S2CItemInfo")]
	[global::System.Serializable]
	public class S2CItemInfo : IExtensible {

		private int _line;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"line", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int line {
			get { return _line; }
			set { _line = value; }
		}

		private int _location;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"location", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int location {
			get { return _location; }
			set { _location = value; }
		}

		private int _itemId;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int itemId {
			get { return _itemId; }
			set { _itemId = value; }
		}

		private int _itemNum;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"itemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int itemNum {
			get { return _itemNum; }
			set { _itemNum = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The wrapper carries a repeated list of S2CPay under tag 1.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"S2CPays")]
	[global::System.Serializable]
	public class S2CPays : IExtensible {

		private readonly List<S2CPay> _pay = new List<S2CPay>();
		[global::ProtoBuf.ProtoMember(1, Name=@"pay", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<S2CPay> pay {
			get { return _pay; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// All twelve fields, tags 1 to 12, are required. None has a DefaultValue, and the four string
	/// fields start as null.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"S2CPay")]
	[global::System.Serializable]
	public class S2CPay : IExtensible {

		private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id {
			get { return _id; }
			set { _id = value; }
		}

		private string _goodsId;
		/// <summary>
		/// The value is a string on the wire, not an int, even though id at tag 1 is an int.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goodsId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string goodsId {
			get { return _goodsId; }
			set { _goodsId = value; }
		}

		private int _dealType;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dealType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int dealType {
			get { return _dealType; }
			set { _dealType = value; }
		}

		private string _pay;
		/// <summary>
		/// This string property shares the name pay with the list in S2CPays, but it is a different
		/// member of a different class with no link between them.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pay", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string pay {
			get { return _pay; }
			set { _pay = value; }
		}

		private int _getgold;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"getgold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int getgold {
			get { return _getgold; }
			set { _getgold = value; }
		}

		private int _getGift;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"getGift", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int getGift {
			get { return _getGift; }
			set { _getGift = value; }
		}

		private int _limit;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"limit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int limit {
			get { return _limit; }
			set { _limit = value; }
		}

		private int _bounsf;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"bounsf", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bounsf {
			get { return _bounsf; }
			set { _bounsf = value; }
		}

		private int _bounsd;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"bounsd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bounsd {
			get { return _bounsd; }
			set { _bounsd = value; }
		}

		private string _bounsDTs;
		/// <summary>
		/// This is a required string, so its content is not validated by the contract and passes
		/// through as text.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"bounsDTs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string bounsDTs {
			get { return _bounsDTs; }
			set { _bounsDTs = value; }
		}

		private int _hot;
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"hot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int hot {
			get { return _hot; }
			set { _hot = value; }
		}

		private string _res;
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"res", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string res {
			get { return _res; }
			set { _res = value; }
		}
		private IExtension extensionObject;
		/// <summary>
		/// The extension object keeps any tags beyond 12 that a sender might include, so they
		/// survive being read and written again.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The wrapper holds two independent repeated fields: the reward entries and a list of plain
	/// ints.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"S2CPayRewards")]
	[global::System.Serializable]
	public class S2CPayRewards : IExtensible {

		private readonly List<S2CPayReward> _payReward = new List<S2CPayReward>();
		[global::ProtoBuf.ProtoMember(1, Name=@"payReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<S2CPayReward> payReward {
			get { return _payReward; }
		}

		private readonly List<int> _exceptCondType = new List<int>();
		/// <summary>
		/// The ints are not marked IsPacked, so each element is written with its own tag. The list
		/// [1, 2] becomes four bytes: tag, 1, tag, 2.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"exceptCondType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<int> exceptCondType {
			get { return _exceptCondType; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Tags 1 to 25 are required and written even when zero or empty. Tags 26 to 38 are optional
	/// and skipped when they equal their DefaultValue.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"S2CPayReward")]
	[global::System.Serializable]
	public class S2CPayReward : IExtensible {

		private int _id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int id {
			get { return _id; }
			set { _id = value; }
		}

		private string _goodsId;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goodsId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string goodsId {
			get { return _goodsId; }
			set { _goodsId = value; }
		}

		private int _dealType;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dealType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int dealType {
			get { return _dealType; }
			set { _dealType = value; }
		}

		private string _pay;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pay", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string pay {
			get { return _pay; }
			set { _pay = value; }
		}

		private int _effect;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"effect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int effect {
			get { return _effect; }
			set { _effect = value; }
		}

		private int _specialGoods;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"specialGoods", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int specialGoods {
			get { return _specialGoods; }
			set { _specialGoods = value; }
		}

		private string _heading;
		/// <summary>
		/// This is a required free-form string. The contract places no limit on its length.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"heading", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string heading {
			get { return _heading; }
			set { _heading = value; }
		}

		private string _payShould;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"payShould", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string payShould {
			get { return _payShould; }
			set { _payShould = value; }
		}

		private int _getgold;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"getgold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int getgold {
			get { return _getgold; }
			set { _getgold = value; }
		}

		private int _getGift;
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"getGift", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int getGift {
			get { return _getGift; }
			set { _getGift = value; }
		}

		private string _reward;
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string reward {
			get { return _reward; }
			set { _reward = value; }
		}

		private string _startingTime;
		/// <summary>
		/// The time is carried as a string. startTimeInt at tag 38 is a separate int field, and the
		/// contract does not keep the two in step.
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"startingTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string startingTime {
			get { return _startingTime; }
			set { _startingTime = value; }
		}

		private string _rewardTs;
		/// <summary>
		/// This is a string field, separate from rewardTsInt at tag 37. Setting one does not change
		/// the other.
		/// </summary>
		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"rewardTs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string rewardTs {
			get { return _rewardTs; }
			set { _rewardTs = value; }
		}

		private string _res;
		[global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"res", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string res {
			get { return _res; }
			set { _res = value; }
		}

		private string _carrierR;
		[global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"carrierR", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string carrierR {
			get { return _carrierR; }
			set { _carrierR = value; }
		}

		private int _rewardType;
		[global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rewardType {
			get { return _rewardType; }
			set { _rewardType = value; }
		}

		private int _rewardCnd;
		/// <summary>
		/// This int is required and written even when zero, like the other required ints in this
		/// class.
		/// </summary>
		[global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"rewardCnd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rewardCnd {
			get { return _rewardCnd; }
			set { _rewardCnd = value; }
		}

		private int _rewardCndnum;
		[global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"rewardCndnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rewardCndnum {
			get { return _rewardCndnum; }
			set { _rewardCndnum = value; }
		}

		private int _rewardHour;
		[global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"rewardHour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rewardHour {
			get { return _rewardHour; }
			set { _rewardHour = value; }
		}

		private int _rewardLimit;
		[global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"rewardLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rewardLimit {
			get { return _rewardLimit; }
			set { _rewardLimit = value; }
		}

		private string _rewardStatus;
		/// <summary>
		/// The value is carried as a string rather than an int, so the contract performs no range
		/// or value check on it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"rewardStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string rewardStatus {
			get { return _rewardStatus; }
			set { _rewardStatus = value; }
		}

		private string _rewardText;
		[global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"rewardText", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string rewardText {
			get { return _rewardText; }
			set { _rewardText = value; }
		}

		private int _rewardSpecial;
		[global::ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"rewardSpecial", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rewardSpecial {
			get { return _rewardSpecial; }
			set { _rewardSpecial = value; }
		}

		private int _rewardOrder;
		[global::ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"rewardOrder", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rewardOrder {
			get { return _rewardOrder; }
			set { _rewardOrder = value; }
		}

		private int _rewardBonus;
		[global::ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"rewardBonus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rewardBonus {
			get { return _rewardBonus; }
			set { _rewardBonus = value; }
		}

		private int _saleIcon;
		/// <summary>
		/// This is the first optional field in the class. From here on, a zero int or an empty
		/// string is omitted on write.
		/// </summary>
		[global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"saleIcon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int saleIcon {
			get { return _saleIcon; }
			set { _saleIcon = value; }
		}

		private int _payGroup;
		[global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"payGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int payGroup {
			get { return _payGroup; }
			set { _payGroup = value; }
		}

		/// <summary>
		/// The initializer "" matches DefaultValue(""), so a new instance returns "" rather than
		/// null, and an empty value is not written. If the two ever differed, an absent field would
		/// read back as the initializer while the writer skipped the DefaultValue.
		/// </summary>
		private string _bornTime = "";
		[global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"bornTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string bornTime {
			get { return _bornTime; }
			set { _bornTime = value; }
		}

		private int _giftType;
		[global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"giftType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int giftType {
			get { return _giftType; }
			set { _giftType = value; }
		}

		private int _autoOpen;
		[global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"autoOpen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int autoOpen {
			get { return _autoOpen; }
			set { _autoOpen = value; }
		}

		private int _buildingId;
		[global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"buildingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int buildingId {
			get { return _buildingId; }
			set { _buildingId = value; }
		}

		private string _picShow = "";
		/// <summary>
		/// This field follows the same "" initializer and DefaultValue pairing as bornTime. An
		/// absent tag 32 reads back as "".
		/// </summary>
		[global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"picShow", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string picShow {
			get { return _picShow; }
			set { _picShow = value; }
		}

		private int _ifPresent;
		/// <summary>
		/// This is an int flag with default 0. A 0 value is indistinguishable from an absent field
		/// after reading.
		/// </summary>
		[global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"ifPresent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ifPresent {
			get { return _ifPresent; }
			set { _ifPresent = value; }
		}

		private int _presentAccount;
		[global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"presentAccount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int presentAccount {
			get { return _presentAccount; }
			set { _presentAccount = value; }
		}

		private int _tabTypeId;
		[global::ProtoBuf.ProtoMember(35, IsRequired = false, Name=@"tabTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int tabTypeId {
			get { return _tabTypeId; }
			set { _tabTypeId = value; }
		}

		private string _coordinate = "";
		/// <summary>
		/// The value is stored as opaque text. The contract does not split or parse it into
		/// numbers.
		/// </summary>
		[global::ProtoBuf.ProtoMember(36, IsRequired = false, Name=@"coordinate", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string coordinate {
			get { return _coordinate; }
			set { _coordinate = value; }
		}

		private int _rewardTsInt;
		/// <summary>
		/// This is an optional int with default 0. A sender that leaves it at 0 writes nothing for
		/// tag 37.
		/// </summary>
		[global::ProtoBuf.ProtoMember(37, IsRequired = false, Name=@"rewardTsInt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int rewardTsInt {
			get { return _rewardTsInt; }
			set { _rewardTsInt = value; }
		}

		private int _startTimeInt;
		/// <summary>
		/// Tag 38 is the highest tag in this class. Any higher tags a sender adds land in the
		/// extension object.
		/// </summary>
		[global::ProtoBuf.ProtoMember(38, IsRequired = false, Name=@"startTimeInt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int startTimeInt {
			get { return _startTimeInt; }
			set { _startTimeInt = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The contract holds two required strings, both null on a new instance until they are set or
	/// read.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"S2CCDNLanguage")]
	[global::System.Serializable]
	public class S2CCDNLanguage : IExtensible {

		private string _language;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string language {
			get { return _language; }
			set { _language = value; }
		}

		private string _dir;
		/// <summary>
		/// This is a required string like language at tag 1. Both are written whenever the message
		/// is serialized.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string dir {
			get { return _dir; }
			set { _dir = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
