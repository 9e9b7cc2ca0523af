/*
 * Defines the protobuf-net contracts for messages going from server to client about gashapon
 * boxes, rankings, help requests, alliance language, city defence, teleport targets and a
 * seven-day power event. Each class is a plain holder that protobuf-net fills while reading and
 * walks while writing, and no class holds logic of its own. The ProtoMember tag numbers, not the
 * order of declaration, set each field's identity on the wire, so a tag must match the peer's
 * schema exactly. Scalars left at their declared default and empty lists are left out of the
 * encoded bytes. Unknown fields go to a per-instance extension store so that they survive a read
 * and a later write.
 */
namespace net_pb
{
	using pb = global::ProtoBuf;
	using global::System;
	using global::System.Collections.Generic;
	
	/// <summary>
	/// Carries the gashapon state on load: an event time plus the current boxes and the existing
	/// records, with tags 1 to 3.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CLoadGashaponInfo")]
	public class S2CLoadGashaponInfo : pb::IExtensible
	{
		public S2CLoadGashaponInfo() {}
		
		/// <summary>
		/// A varint on the wire; when the value equals the DefaultValue of 0 it is not written, so
		/// a receiver cannot tell an explicit 0 from a missing field.
		/// </summary>
		private int _eventTime = default(int);
		/// <summary>
		/// TwosComplement writes a plain varint, so 300 takes two bytes, but any negative int is
		/// sign-extended to ten bytes; the key byte for tag 1 as a varint is (1 &lt;&lt; 3) | 0 =
		/// 8.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"eventTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int eventTime
		{
			get { return _eventTime; }
			set { _eventTime = value; }
		}
		/// <summary>
		/// The list is readonly and has only a getter, so protobuf-net adds decoded items to this
		/// same instance in wire order; reading twice into one object appends to the list and does
		/// not replace it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBGashapon> _gashaponList = new global::System.Collections.Generic.List<PBGashapon>();
		/// <summary>
		/// Each element is a length-delimited sub-message with key (2 &lt;&lt; 3) | 2 = 18; an
		/// empty list writes nothing and reads back as an empty list, never null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name=@"gashaponList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBGashapon> gashaponList
		{
			get { return _gashaponList; }
		}
		
		/// <summary>
		/// Tag 3 for the records, filled the same way as the box list, by appending.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBGashaponRecord> _records = new global::System.Collections.Generic.List<PBGashaponRecord>();
		[global::ProtoBuf.ProtoMember(3, Name=@"records", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBGashaponRecord> records
		{
			get { return _records; }
		}
		
		/// <summary>
		/// Stays null until protobuf-net asks for it with createIfMissing true, which happens when
		/// it meets a tag that this class does not declare.
		/// </summary>
		private pb::IExtension extensionObject;
		/// <summary>
		/// Hands the lazily created store to protobuf-net, which keeps unknown fields there and
		/// writes them out again on the next serialisation, so a newer peer's fields are not lost.
		/// </summary>
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries three gashapon counters; the class is also nested whole as tag 1 of
	/// S2CExtractGashapon.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CSyncGashaponNum")]
	public class S2CSyncGashaponNum : pb::IExtensible
	{
		public S2CSyncGashaponNum() {}
		
		/// <summary>
		/// Defaults to 0, so a refresh count of 0 is left out of the bytes and reads back as 0 from
		/// the default value.
		/// </summary>
		private int _refreshBoxNum = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"refreshBoxNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int refreshBoxNum
		{
			get { return _refreshBoxNum; }
			set { _refreshBoxNum = value; }
		}
		/// <summary>
		/// Tag 2, a varint that is omitted when it is 0, like the other counters.
		/// </summary>
		private int _freeExtractTime = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"freeExtractTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int freeExtractTime
		{
			get { return _freeExtractTime; }
			set { _freeExtractTime = value; }
		}
		/// <summary>
		/// Tag 3; same rule as the fields above, so absent and 0 look the same to the reader.
		/// </summary>
		private int _freeExtractNum = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"freeExtractNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int freeExtractNum
		{
			get { return _freeExtractNum; }
			set { _freeExtractNum = value; }
		}
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries the result of a draw: the box list, the updated counters as a nested message, the
	/// rewards and the records to append.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CExtractGashapon")]
	public class S2CExtractGashapon : pb::IExtensible
	{
		public S2CExtractGashapon() {}
		
		/// <summary>
		/// Declared first but carries tag 2; protobuf-net orders the fields it writes by tag, so
		/// gashaponNum (tag 1) comes out ahead of it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBGashapon> _gashaponList = new global::System.Collections.Generic.List<PBGashapon>();
		[global::ProtoBuf.ProtoMember(2, Name=@"gashaponList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBGashapon> gashaponList
		{
			get { return _gashaponList; }
		}
		
		/// <summary>
		/// A sub-message that starts as null; a null value is not written, and if tag 1 is absent
		/// the property stays null after reading, so callers must check it before reading its
		/// counters.
		/// </summary>
		private S2CSyncGashaponNum _gashaponNum = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gashaponNum", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(null)]
		public S2CSyncGashaponNum gashaponNum
		{
			get { return _gashaponNum; }
			set { _gashaponNum = value; }
		}
		
		/// <summary>
		/// Tag 3 rewards, appended on read in wire order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBReward> _rewards = new global::System.Collections.Generic.List<PBReward>();
		[global::ProtoBuf.ProtoMember(3, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBReward> rewards
		{
			get { return _rewards; }
		}
		
		/// <summary>
		/// Tag 4 records, which the name marks as additions and which the reader adds to the
		/// records it already holds; the class itself only stores them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBGashaponRecord> _addRecords = new global::System.Collections.Generic.List<PBGashaponRecord>();
		[global::ProtoBuf.ProtoMember(4, Name=@"addRecords", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBGashaponRecord> addRecords
		{
			get { return _addRecords; }
		}
		
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries the box list after a refresh together with the refresh count.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CRefreshGashaponBox")]
	public class S2CRefreshGashaponBox : pb::IExtensible
	{
		public S2CRefreshGashaponBox() {}
		
		/// <summary>
		/// Tag 1 here, unlike tag 2 used for the same list name in S2CExtractGashapon, so each
		/// contract keeps its own numbering.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBGashapon> _gashaponList = new global::System.Collections.Generic.List<PBGashapon>();
		[global::ProtoBuf.ProtoMember(1, Name=@"gashaponList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBGashapon> gashaponList
		{
			get { return _gashaponList; }
		}
		
		/// <summary>
		/// Omitted when 0, as in S2CSyncGashaponNum.
		/// </summary>
		private int _refreshBoxNum = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"refreshBoxNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int refreshBoxNum
		{
			get { return _refreshBoxNum; }
			set { _refreshBoxNum = value; }
		}
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries three integer identifiers and counts, all varints that are omitted when 0.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CExtractGashaponNew")]
	public class S2CExtractGashaponNew : pb::IExtensible
	{
		public S2CExtractGashaponNew() {}
		
		/// <summary>
		/// Tag 1; a box id of 0 is not written, so 0 cannot be sent as a distinct id.
		/// </summary>
		private int _boxId = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"boxId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int boxId
		{
			get { return _boxId; }
			set { _boxId = value; }
		}
		/// <summary>
		/// The upper-case name is kept as it stands because the Name string has to match the schema
		/// for JSON or schema export; the binary format only uses tag 2.
		/// </summary>
		private int _FirstPriceNum = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"FirstPriceNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int FirstPriceNum
		{
			get { return _FirstPriceNum; }
			set { _FirstPriceNum = value; }
		}
		/// <summary>
		/// Tag 3, encoded like the other ints.
		/// </summary>
		private int _clientBoxId = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"clientBoxId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int clientBoxId
		{
			get { return _clientBoxId; }
			set { _clientBoxId = value; }
		}
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries one repeated list of PBNewGasahpon entries under tag 1.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CSeeAllGashaponNew")]
	public class S2CSeeAllGashaponNew : pb::IExtensible
	{
		public S2CSeeAllGashaponNew() {}
		
		/// <summary>
		/// The element type name is spelled as declared elsewhere; renaming the list or the type
		/// here does not change the binary format, but the element contract must still match.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBNewGasahpon> _gashaponBoxIds = new global::System.Collections.Generic.List<PBNewGasahpon>();
		[global::ProtoBuf.ProtoMember(1, Name=@"gashaponBoxIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBNewGasahpon> gashaponBoxIds
		{
			get { return _gashaponBoxIds; }
		}
		
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries a repeated list of PBNewGashaponFirstPirce entries under tag 1.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CSeeFirstPirceContentId")]
	public class S2CSeeFirstPirceContentId : pb::IExtensible
	{
		public S2CSeeFirstPirceContentId() {}
		
		/// <summary>
		/// Appended on read; an empty list sends no bytes at all.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBNewGashaponFirstPirce> _contentIds = new global::System.Collections.Generic.List<PBNewGashaponFirstPirce>();
		[global::ProtoBuf.ProtoMember(1, Name=@"contentIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBNewGashaponFirstPirce> contentIds
		{
			get { return _contentIds; }
		}
		
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries one page of a ranking: page number, page count and the rankers on that page.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CPeculiarGeniusRanking")]
	public class S2CPeculiarGeniusRanking : pb::IExtensible
	{
		public S2CPeculiarGeniusRanking() {}
		
		/// <summary>
		/// Tag 1; page 0 is not written and reads back as 0.
		/// </summary>
		private int _page = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int page
		{
			get { return _page; }
			set { _page = value; }
		}
		
		/// <summary>
		/// Declared before pageCount but uses tag 3, so on the wire it follows page (1) and
		/// pageCount (2).
		/// </summary>
		private readonly global::System.Collections.Generic.List<PBPeculiarGeniusRanker> _ranking = new global::System.Collections.Generic.List<PBPeculiarGeniusRanker>();
		[global::ProtoBuf.ProtoMember(3, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PBPeculiarGeniusRanker> ranking
		{
			get { return _ranking; }
		}
		
		/// <summary>
		/// Tag 2; if the server sends 0 it is omitted and reads back as 0.
		/// </summary>
		private int _pageCount = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pageCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int pageCount
		{
			get { return _pageCount; }
			set { _pageCount = value; }
		}
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries an integer profile for a production id with one nested boost map and six further
	/// integer stats, tags 1 to 8.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CAirCraftCarrierProfile")]
	public class S2CAirCraftCarrierProfile : pb::IExtensible
	{
		public S2CAirCraftCarrierProfile() {}
		
		private int _produceId = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"produceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int produceId
		{
			get { return _produceId; }
			set { _produceId = value; }
		}
		/// <summary>
		/// A nested PBIntMap that starts as null and stays null when tag 2 is absent, so readers
		/// must check it before use.
		/// </summary>
		private PBIntMap _boosts = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"boosts", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(null)]
		public PBIntMap boosts
		{
			get { return _boosts; }
			set { _boosts = value; }
		}
		/// <summary>
		/// Tags 3 to 8 below are all varints with a default of 0, each omitted when 0 and each
		/// taking ten bytes if negative.
		/// </summary>
		private int _rallyAttack = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rallyAttack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int rallyAttack
		{
			get { return _rallyAttack; }
			set { _rallyAttack = value; }
		}
		private int _rallyDefend = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rallyDefend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int rallyDefend
		{
			get { return _rallyDefend; }
			set { _rallyDefend = value; }
		}
		private int _fullShipsAttack = default(int);
		/// <summary>
		/// Tags 5 and 6 appear to hold the same kind of values as tags 7 and 8, but the shown code
		/// gives no link between them, so each pair is stored and read on its own.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"fullShipsAttack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int fullShipsAttack
		{
			get { return _fullShipsAttack; }
			set { _fullShipsAttack = value; }
		}
		private int _fullShipsDefense = default(int);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"fullShipsDefense", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int fullShipsDefense
		{
			get { return _fullShipsDefense; }
			set { _fullShipsDefense = value; }
		}
		private int _fullShipsAttackVal = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"fullShipsAttackVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int fullShipsAttackVal
		{
			get { return _fullShipsAttackVal; }
			set { _fullShipsAttackVal = value; }
		}
		private int _fullShipsDefenseVal = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"fullShipsDefenseVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int fullShipsDefenseVal
		{
			get { return _fullShipsDefenseVal; }
			set { _fullShipsDefenseVal = value; }
		}
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// One entry of help data, a role id and a count; the class also serves as the element type of
	/// S2CGetCanHelpList.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CGetCanHelp")]
	public class S2CGetCanHelp : pb::IExtensible
	{
		public S2CGetCanHelp() {}
		
		/// <summary>
		/// A 64-bit varint; ids up to 2^63 - 1 fit, and a role id of 0 is not written.
		/// </summary>
		private long _helpRoleId = default(long);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"helpRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(long))]
		public long helpRoleId
		{
			get { return _helpRoleId; }
			set { _helpRoleId = value; }
		}
		/// <summary>
		/// Tag 2; a help count of 0 is not written.
		/// </summary>
		private int _helpNum = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"helpNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int helpNum
		{
			get { return _helpNum; }
			set { _helpNum = value; }
		}
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries a status code plus a list of S2CGetCanHelp entries, each encoded as a nested
	/// message.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CGetCanHelpList")]
	public class S2CGetCanHelpList : pb::IExtensible
	{
		public S2CGetCanHelpList() {}
		
		/// <summary>
		/// Tag 2 while isSuccess below uses tag 1, so the list comes after the status on the wire.
		/// </summary>
		private readonly global::System.Collections.Generic.List<S2CGetCanHelp> _canHelpList = new global::System.Collections.Generic.List<S2CGetCanHelp>();
		[global::ProtoBuf.ProtoMember(2, Name=@"canHelpList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<S2CGetCanHelp> canHelpList
		{
			get { return _canHelpList; }
		}
		
		/// <summary>
		/// An int rather than a bool; a value of 0 is omitted and reads back as 0, so only non-zero
		/// codes are sent explicitly.
		/// </summary>
		private int _isSuccess = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isSuccess", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int isSuccess
		{
			get { return _isSuccess; }
			set { _isSuccess = value; }
		}
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries a mail id, a group id and an argument id, all varints.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CChargeHelpFinsh")]
	public class S2CChargeHelpFinsh : pb::IExtensible
	{
		public S2CChargeHelpFinsh() {}
		
		/// <summary>
		/// A 64-bit id; 0 is not written.
		/// </summary>
		private long _mailId = default(long);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(long))]
		public long mailId
		{
			get { return _mailId; }
			set { _mailId = value; }
		}
		private int _groupId = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int groupId
		{
			get { return _groupId; }
			set { _groupId = value; }
		}
		/// <summary>
		/// Tag 3, a long as well, so values above int range survive the round trip.
		/// </summary>
		private long _argId = default(long);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"argId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(long))]
		public long argId
		{
			get { return _argId; }
			set { _argId = value; }
		}
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries a single language string under tag 1.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CAllianceUpRecommendLang")]
	public class S2CAllianceUpRecommendLang : pb::IExtensible
	{
		public S2CAllianceUpRecommendLang() {}
		
		/// <summary>
		/// Starts as an empty string that matches DefaultValue(""), so an empty language is not
		/// sent and a missing field reads back as empty, not null.
		/// </summary>
		private string _language = string.Empty;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string language
		{
			get { return _language; }
			set { _language = value; }
		}
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Same layout as S2CAllianceUpRecommendLang, a separate contract with one language string
	/// under tag 1.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CAllianceChangeRecLang")]
	public class S2CAllianceChangeRecLang : pb::IExtensible
	{
		public S2CAllianceChangeRecLang() {}
		
		/// <summary>
		/// Empty by default; an empty value is not written, so absent and empty look the same.
		/// </summary>
		private string _language = string.Empty;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string language
		{
			get { return _language; }
			set { _language = value; }
		}
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries a role id and that role's city defence data.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CCityDefenceInfo")]
	public class S2CCityDefenceInfo : pb::IExtensible
	{
		public S2CCityDefenceInfo() {}
		
		private long _roleId = default(long);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(long))]
		public long roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		/// <summary>
		/// A sub-message that is null until set; if tag 2 is absent after reading it stays null.
		/// </summary>
		private PBCityDefence _defenceInfo = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"defenceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(null)]
		public PBCityDefence defenceInfo
		{
			get { return _defenceInfo; }
			set { _defenceInfo = value; }
		}
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries updated city defence data together with a cooldown value.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CCityDefenceIncr")]
	public class S2CCityDefenceIncr : pb::IExtensible
	{
		public S2CCityDefenceIncr() {}
		
		/// <summary>
		/// Tag 1 here, where S2CCityDefenceInfo uses tag 2 for the same property name.
		/// </summary>
		private PBCityDefence _defenceInfo = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"defenceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(null)]
		public PBCityDefence defenceInfo
		{
			get { return _defenceInfo; }
			set { _defenceInfo = value; }
		}
		/// <summary>
		/// Tag 2; a cooldown of 0 is not written and reads back as 0.
		/// </summary>
		private int _cityDefenceIncrCD = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cityDefenceIncrCD", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int cityDefenceIncrCD
		{
			get { return _cityDefenceIncrCD; }
			set { _cityDefenceIncrCD = value; }
		}
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Carries one integer result under tag 1.
	/// </summary>
	[global::System.Serializable, pb::ProtoContract(Name=@"S2CCityDefenceOutFire")]
	public class S2CCityDefenceOutFire : pb::IExtensible
	{
		public S2CCityDefenceOutFire() {}
		
		/// <summary>
		/// Any non-zero result is written as a varint; 0 is not sent.
		/// </summary>
		private int _outfireResult = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"outfireResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int outfireResult
		{
			get { return _outfireResult; }
			set { _outfireResult = value; }
		}
		private pb::IExtension extensionObject;
		global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

    /// <summary>
    /// Carries a single target point for a teleport notice.
    /// </summary>
    [global::System.Serializable, pb::ProtoContract(Name = @"S2CRandomTeleportNotice")]
    public class S2CRandomTeleportNotice : pb::IExtensible
    {

        /// <summary>
        /// The empty body matters because protobuf-net builds instances through this parameterless
        /// constructor before filling them.
        /// </summary>
        public S2CRandomTeleportNotice()
        {


        }

        /// <summary>
        /// Null by default and not written while null; readers must check it, since a message with
        /// no tag 1 leaves it null.
        /// </summary>
        private PBPoint _target = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PBPoint target
        {
            get { return _target; }
            set { _target = value; }
        }
        private pb::IExtension extensionObject;
        global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
        { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries a seven-day power event: an id, three times, a red-dot flag value, the player's own
    /// rank and a list of rewards.
    /// </summary>
    [global::System.Serializable, pb::ProtoContract(Name = @"S2CPower7DaysEvent")]
    public class S2CPower7DaysEvent : pb::IExtensible
    {
        public S2CPower7DaysEvent() { }

        private int _eventId = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int eventId
        {
            get { return _eventId; }
            set { _eventId = value; }
        }

        /// <summary>
        /// Uses tag 7, the highest in the class, although it is declared second; the other members
        /// take tags 1 to 6.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBPower7DaysReward> _rewards = new global::System.Collections.Generic.List<PBPower7DaysReward>();
        [global::ProtoBuf.ProtoMember(7, Name = @"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBPower7DaysReward> rewards
        {
            get { return _rewards; }
        }

        /// <summary>
        /// Tags 2 to 4 hold integer times as varints; any that is 0 is left out and reads back as
        /// 0.
        /// </summary>
        private int _startTime = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        private int _endTime = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        private int _overTime = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"overTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int overTime
        {
            get { return _overTime; }
            set { _overTime = value; }
        }

        /// <summary>
        /// An int, not a bool; 0 is omitted, so only a non-zero value reaches the wire.
        /// </summary>
        private int _reddot = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"reddot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int reddot
        {
            get { return _reddot; }
            set { _reddot = value; }
        }

        /// <summary>
        /// Tag 6; a rank of 0 is not written and cannot be told apart from a missing rank.
        /// </summary>
        private int _selfRank = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"selfRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int selfRank
        {
            get { return _selfRank; }
            set { _selfRank = value; }
        }

        private pb::IExtension extensionObject;
        global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
        { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries only the red-dot value under tag 1, separately from the full event message.
    /// </summary>
    [global::System.Serializable, pb::ProtoContract(Name = @"S2CPower7DaysEventReddot")]
    public class S2CPower7DaysEventReddot : pb::IExtensible
    {

        public S2CPower7DaysEventReddot()
        {
        }

        /// <summary>
        /// Omitted when 0, so a message with reddot 0 encodes to zero bytes.
        /// </summary>
        private int _reddot = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"reddot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int reddot
        {
            get { return _reddot; }
            set { _reddot = value; }
        }
        private pb::IExtension extensionObject;
        global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
        { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries one page of event rankings, the player's own rank and the player's own ranker entry.
    /// </summary>
    [global::System.Serializable, pb::ProtoContract(Name = @"S2CPower7DaysEventRanking")]
    public class S2CPower7DaysEventRanking : pb::IExtensible
    {
        public S2CPower7DaysEventRanking() { }

        private int _eventId = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int eventId
        {
            get { return _eventId; }
            set { _eventId = value; }
        }

        /// <summary>
        /// Tag 6, declared second; it is written last since the scalars and selfData use tags 1 to
        /// 5.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBRanker> _rankings = new global::System.Collections.Generic.List<PBRanker>();
        [global::ProtoBuf.ProtoMember(6, Name = @"rankings", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBRanker> rankings
        {
            get { return _rankings; }
        }

        private int _page = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int page
        {
            get { return _page; }
            set { _page = value; }
        }

        private int _pageCount = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"pageCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int pageCount
        {
            get { return _pageCount; }
            set { _pageCount = value; }
        }

        /// <summary>
        /// Tag 4; 0 is not written.
        /// </summary>
        private int _selfRank = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"selfRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int selfRank
        {
            get { return _selfRank; }
            set { _selfRank = value; }
        }

        /// <summary>
        /// Tag 5, a nested PBRanker that stays null when absent; readers must check it before use.
        /// </summary>
        private PBRanker _selfData = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"selfData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PBRanker selfData
        {
            get { return _selfData; }
            set { _selfData = value; }
        }

        private pb::IExtension extensionObject;
        global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
        { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
