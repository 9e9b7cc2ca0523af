/*
 * Declares message classes that protobuf-net reads from and writes to the protocol buffer wire
 * format; the classes hold values and contain no logic of their own. Each public property carries
 * a ProtoMember attribute whose number is the field tag on the wire, so the tag, not the property
 * name, must stay in step with whatever produces or consumes these bytes. Optional scalar and
 * string members pair a DefaultValue attribute with a matching field initializer, which lets the
 * serializer omit default values and still hand back the same value when the field is absent.
 * Repeated members are get-only lists that the serializer fills in place. Every class implements
 * IExtensible and keeps a private extension slot, so fields with tags a class does not declare are
 * retained through decoding.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace net_pb
{
	/// <summary>
	/// Wraps a repeated list of S2CPromotePay entries under tag 1 and nothing else; each entry is
	/// written as its own length-prefixed nested message under that tag, so an empty list encodes
	/// to zero bytes and decodes back to an empty list.
	/// </summary>
	[Serializable, ProtoContract(Name="S2COverShowPromotePays")]
	public class S2COverShowPromotePays : IExtensible
	{
		/// <summary>
		/// Holds fields whose tags this class does not declare; protobuf-net reaches it through the
		/// explicit IExtensible method below, which creates the holder only when asked with
		/// createIfMissing set to true.
		/// </summary>
		private IExtension extensionObject;
        /// <summary>
        /// Readonly and exposed without a setter, so protobuf-net appends decoded entries to this
        /// same instance; the reference can never be swapped, and callers change the contents
        /// through the list itself.
        /// </summary>
        private readonly List<S2CPromotePay> _overShowPromotePay = new List<S2CPromotePay>();
        [global::ProtoBuf.ProtoMember(1, Name="overShowPromotePay", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<S2CPromotePay> overShowPromotePay
		{
			get { return _overShowPromotePay; }
		}
			
		/// <summary>
		/// Explicit interface implementation, so it is only callable through an IExtensible
		/// reference; the field is passed by ref because Extensible.GetExtensionObject may assign
		/// it the first time it is asked to create one.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Both members are required, so each is written even when its value is 0; with TwosComplement
	/// an int is a plain varint, so 0 to 127 take one byte while a negative value such as -1 takes
	/// ten.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CRemovePromotePay")]
	public class S2CRemovePromotePay : IExtensible
	{
		/// <summary>
		/// No initializer: the int stays 0 until a value is set or decoded, and because the member
		/// is required that 0 is still sent.
		/// </summary>
		private int _promotePayId;
		private int _overTime;
		private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="promotePayId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int promotePayId
		{
			get { return _promotePayId; }
			set { _promotePayId = value; }
		}
		/// <summary>
		/// overTime is tag 2 here and also tag 2 in S2CPhysicqueInfo below, but the two classes are
		/// separate messages and share nothing beyond the layout.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="overTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int overTime
		{
			get { return _overTime; }
			set { _overTime = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Two required ints at tags 1 and 2 followed by two optional ints at tags 3 and 4 whose zero
	/// values are left off the wire.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CEpicMission")]
	public class S2CEpicMission : IExtensible
	{
		private int _missionId;
		private int _state;
		/// <summary>
		/// The initializer equals the DefaultValue on progress below; they must stay equal, because
		/// a skipped field is never written by the reader, so the object keeps whatever the
		/// initializer put there.
		/// </summary>
		private int _progress = default(int);
		private int _rewardState = default(int);
		private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="missionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int missionId
		{
			get { return _missionId; }
			set { _missionId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		/// <summary>
		/// Optional with default 0: a progress of 0 is not written at all, while a progress of 5 is
		/// written as tag 3 followed by the varint 5; on read, a missing tag 3 leaves the 0 from
		/// the initializer.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int progress
		{
			get { return _progress; }
			set { _progress = value; }
		}
		/// <summary>
		/// Same pattern as progress: rewardState 0 is omitted and reads back as 0 from the
		/// initializer.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="rewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int rewardState
		{
			get { return _rewardState; }
			set { _rewardState = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Holds a list of S2CEpicMission items plus two optional ints; the list takes tag 1, and
	/// because each item is a separate entry under that tag, the order of the list is kept across a
	/// round trip.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CEpicMissions")]
	public class S2CEpicMissions : IExtensible
	{
		private int _groupId = default(int);
		private int _state = default(int);
		private IExtension extensionObject;
        /// <summary>
        /// Readonly list filled in place during decoding; items from repeated tag 1 entries are
        /// appended in the order they arrive.
        /// </summary>
        private readonly List<S2CEpicMission> _mission = new List<S2CEpicMission>();
        [global::ProtoBuf.ProtoMember(1, Name="mission", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<S2CEpicMission> mission
		{
			get { return _mission; }
		}
	
		/// <summary>
		/// groupId is tag 2, so it follows the mission entries when written; a groupId of 0 is not
		/// sent.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="groupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int groupId
		{
			get { return _groupId; }
			set { _groupId = value; }
		}
		/// <summary>
		/// This state is tag 3 of the outer message and is independent of the state at tag 2 inside
		/// each S2CEpicMission item.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Two required ints, both always written; the layout mirrors S2CRemovePromotePay, with
	/// physicque in place of promotePayId at tag 1.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CPhysicqueInfo")]
	public class S2CPhysicqueInfo : IExtensible
	{
		private int _physicque;
		private int _overTime;
		private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="physicque", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int physicque
		{
			get { return _physicque; }
			set { _physicque = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="overTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int overTime
		{
			get { return _overTime; }
			set { _overTime = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Two required nested messages followed by an optional rank and an optional nested ranker
	/// entry.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CBossPoint")]
	public class S2CBossPoint : IExtensible
	{
		/// <summary>
		/// The required message members start null and stay null until they are assigned or
		/// decoded.
		/// </summary>
		private PBWorldBoss _worldBoss = default(PBWorldBoss);
		private PBPoint _bossPoint = default(PBPoint);
		private int _selfRank = default(int);
		private PBRanker _selfData = default(PBRanker);
		private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="worldBoss", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PBWorldBoss worldBoss
		{
			get { return _worldBoss; }
			set { _worldBoss = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="bossPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PBPoint bossPoint
		{
			get { return _bossPoint; }
			set { _bossPoint = value; }
		}
		/// <summary>
		/// selfRank 0 is omitted; any other value, including a negative one, is written as a varint
		/// under tag 3.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="selfRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int selfRank
		{
			get { return _selfRank; }
			set { _selfRank = value; }
		}
		/// <summary>
		/// With DefaultValue(null) a null selfData is simply left out, while a non-null one is
		/// written as a nested length-prefixed message under tag 4.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="selfData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public PBRanker selfData
		{
			get { return _selfData; }
			set { _selfData = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Wraps a repeated list of PBWorldBossCD entries under tag 1; an empty list encodes to zero
	/// bytes.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CWorldBossCDs")]
	public class S2CWorldBossCDs : IExtensible
	{
		private IExtension extensionObject;
        private readonly List<PBWorldBossCD> _worldBossCDs = new List<PBWorldBossCD>();
        [global::ProtoBuf.ProtoMember(1, Name="worldBossCDs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<PBWorldBossCD> worldBossCDs
		{
			get { return _worldBossCDs; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

    /// <summary>
    /// Two optional ints whose zero values are omitted: a message with selectId 0 and attackId 0
    /// encodes to zero bytes, so on the receiving side 0 and absent cannot be told apart.
    /// </summary>
    [Serializable, ProtoContract(Name="S2CAllianceMinWonderState")]
	public class S2CAllianceMinWonderState : IExtensible
	{
		private int _selectId = default(int);
		private int _attackId = default(int);
		private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="selectId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int selectId
		{
			get { return _selectId; }
			set { _selectId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="attackId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int attackId
		{
			get { return _attackId; }
			set { _attackId = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Same two-optional-int shape: airCraftInfoId at tag 1 and buyTime at tag 2, each left out
	/// when 0.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CAirCraftShowBuy")]
	public class S2CAirCraftShowBuy : IExtensible
	{
		private int _airCraftInfoId = default(int);
		private int _buyTime = default(int);
		private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="airCraftInfoId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int airCraftInfoId
		{
			get { return _airCraftInfoId; }
			set { _airCraftInfoId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="buyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int buyTime
		{
			get { return _buyTime; }
			set { _buyTime = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Wraps a repeated list of S2CAirCraftShowBuy entries under tag 1; each entry keeps its own
	/// omission of zero fields inside its nested bytes.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CAirCraftShowBuys")]
	public class S2CAirCraftShowBuys : IExtensible
	{
		private IExtension extensionObject;
        private readonly List<S2CAirCraftShowBuy> _airCraftShowBuys = new List<S2CAirCraftShowBuy>();
        [global::ProtoBuf.ProtoMember(1, Name="airCraftShowBuys", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<S2CAirCraftShowBuy> airCraftShowBuys
		{
			get { return _airCraftShowBuys; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// roleName and allianceTag are required strings with no initializer, so they are null until
	/// set or decoded, unlike the optional strings later in this file that start empty.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CWonderOccupyRecord")]
	public class S2CWonderOccupyRecord : IExtensible
	{
		/// <summary>
		/// Strings with DataFormat.Default go on the wire as length-prefixed UTF-8 bytes.
		/// </summary>
		private string _roleName;
		private string _allianceTag;
		private int _occupyTime = default(int);
		private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string roleName
		{
			get { return _roleName; }
			set { _roleName = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string allianceTag
		{
			get { return _allianceTag; }
			set { _allianceTag = value; }
		}
		/// <summary>
		/// occupyTime is optional: 0 is left out and reads back as 0 from the initializer.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="occupyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int occupyTime
		{
			get { return _occupyTime; }
			set { _occupyTime = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Wraps a repeated list of S2CWonderOccupyRecord entries under tag 1, appended in arrival
	/// order on decode.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CWonderOccupyRecords")]
	public class S2CWonderOccupyRecords : IExtensible
	{
		private IExtension extensionObject;
        private readonly List<S2CWonderOccupyRecord> _records = new List<S2CWonderOccupyRecord>();
        [global::ProtoBuf.ProtoMember(1, Name="records", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<S2CWonderOccupyRecord> records
		{
			get { return _records; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

        /// <summary>
        /// All three members are optional: code 0 is omitted, and each string is initialized to
        /// empty to match its DefaultValue, so an empty string is not sent and a missing one reads
        /// back as empty rather than null.
        /// </summary>
        [Serializable, ProtoContract(Name="S2CAccountErrCode")]
	public class S2CAccountErrCode : IExtensible
	{
		private int _code = default(int);
		/// <summary>
		/// Initializer and DefaultValue must agree; if they differed, an unsent value would come
		/// back as the initializer's value rather than the one that was set.
		/// </summary>
		private string _loginName = "";
		private string _bindName = "";
		private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int code
		{
			get { return _code; }
			set { _code = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="loginName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string loginName
		{
			get { return _loginName; }
			set { _loginName = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="bindName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string bindName
		{
			get { return _bindName; }
			set { _bindName = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Holds one optional string; when name is empty the whole message encodes to zero bytes.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CAccountName")]
	public class S2CAccountName : IExtensible
	{
		private string _name = "";
		private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	
	/// <summary>
	/// Holds one required int at tag 1; because it is required it is written even when 0, unlike
	/// the optional ints elsewhere in this file.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CAccountTypeInfo")]
	public class S2CAccountTypeInfo : IExtensible
	{
		private int _type;
		private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// zone and point are both required; point is a nested message that starts null until it is set
	/// or decoded.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CWorldPoint")]
	public class S2CWorldPoint : IExtensible
	{
		private int _zone;
		private PBPoint _point;
		private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int zone
		{
			get { return _zone; }
			set { _zone = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="point", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public PBPoint point
		{
			get { return _point; }
			set { _point = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// gdId plus two required strings; beginTime and endTime travel as text, and nothing here
	/// parses or checks them.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CUniverseWarRankingRecord")]
	public class S2CUniverseWarRankingRecord : IExtensible
	{
		private int _gdId;
		private string _beginTime;
		private string _endTime;
		private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="gdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int gdId
		{
			get { return _gdId; }
			set { _gdId = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="beginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string beginTime
		{
			get { return _beginTime; }
			set { _beginTime = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="endTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Wraps a repeated list of S2CUniverseWarRankingRecord entries under tag 1.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CUniverseWarRankingRecords")]
	public class S2CUniverseWarRankingRecords : IExtensible
	{
		private IExtension extensionObject;
        private readonly List<S2CUniverseWarRankingRecord> _records = new List<S2CUniverseWarRankingRecord>();
        [global::ProtoBuf.ProtoMember(1, Name="records", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<S2CUniverseWarRankingRecord> records
		{
			get { return _records; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// A required beginTime string at tag 1 and a repeated list of PBRanker entries at tag 2; the
	/// list may be empty while beginTime is still written.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CUniverseWarRankingRecordDetail")]
	public class S2CUniverseWarRankingRecordDetail : IExtensible
	{
		private string _beginTime;
		private IExtension extensionObject;
        /// <summary>
        /// Readonly list filled in place; decoding appends each tag 2 entry in arrival order.
        /// </summary>
        private readonly List<PBRanker> _ranking = new List<PBRanker>();
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="beginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string beginTime
		{
			get { return _beginTime; }
			set { _beginTime = value; }
		}
		[global::ProtoBuf.ProtoMember(2, Name="ranking", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<PBRanker> ranking
		{
			get { return _ranking; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Two independent repeated members at tags 1 and 2; decoding appends to each list separately,
	/// so their lengths can differ and neither list's order depends on the other.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CUniverseWarRankingTop")]
	public class S2CUniverseWarRankingTop : IExtensible
	{
		private IExtension extensionObject;
        private readonly List<PBRanker> _ranking = new List<PBRanker>();
        [global::ProtoBuf.ProtoMember(1, Name="ranking", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<PBRanker> ranking
		{
			get { return _ranking; }
		}
		/// <summary>
		/// Declared after the ranking property but still its own readonly list; the tag number, not
		/// its place in the class, decides how it is matched on the wire.
		/// </summary>
		private readonly List<PBRankerPoint> _cityPoint = new List<PBRankerPoint>();
		[global::ProtoBuf.ProtoMember(2, Name="cityPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<PBRankerPoint> cityPoint
		{
			get { return _cityPoint; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Five optional members: an int and a long that are left out when 0, and three strings that
	/// are left out when empty.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CTranslateText")]
	public class S2CTranslateText : IExtensible
	{
		private int _textType = default(int);
		/// <summary>
		/// A long with TwosComplement is a plain 64-bit varint: a textId of 300 takes two bytes,
		/// while any negative value takes ten.
		/// </summary>
		private long _textId = default(long);
        /// <summary>
        /// String initializers match their DefaultValue of an empty string, so absent strings read
        /// back as empty, not null.
        /// </summary>
        private string _sourceLang = "";
        private string _targetLang = "";
        private string _targetText = "";
        private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="textType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int textType
		{
			get { return _textType; }
			set { _textType = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="textId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long textId
		{
			get { return _textId; }
			set { _textId = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="sourceLang", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sourceLang
		{
			get { return _sourceLang; }
			set { _sourceLang = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="targetLang", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string targetLang
		{
			get { return _targetLang; }
			set { _targetLang = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="targetText", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string targetText
		{
			get { return _targetText; }
			set { _targetText = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Two optional strings at tags 1 and 2; the extension slot is declared first here, which has
	/// no effect on the wire layout.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CChangeCountryFlag")]
	public class S2CChangeCountryFlag : IExtensible
	{
        private IExtension extensionObject;
        private string _nowCountryFlag = "";
        private string _oldCountryFlag = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="nowCountryFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string nowCountryFlag
		{
			get { return _nowCountryFlag; }
			set { _nowCountryFlag = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="oldCountryFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string oldCountryFlag
		{
			get { return _oldCountryFlag; }
			set { _oldCountryFlag = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Two optional strings and one optional int; an empty string or a 0 value is not sent and
	/// reads back the same from the initializers.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CRoleAvatarInfo")]
	public class S2CRoleAvatarInfo : IExtensible
	{
		private string _avatar = "";
		private string _avatarCustom = "";
		private int _avatarCustomCD = default(int);
		private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string avatar
		{
			get { return _avatar; }
			set { _avatar = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string avatarCustom
		{
			get { return _avatarCustom; }
			set { _avatarCustom = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="avatarCustomCD", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int avatarCustomCD
		{
			get { return _avatarCustomCD; }
			set { _avatarCustomCD = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Shares avatarCustom and avatarCustomCD with S2CRoleAvatarInfo, but at tags 1 and 2 instead
	/// of 2 and 3, so bytes written for one class would not decode into the same members of the
	/// other.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CAvatarUploadAuth")]
	public class S2CAvatarUploadAuth : IExtensible
	{
		private string _avatarCustom = "";
		private int _avatarCustomCD = default(int);
		/// <summary>
		/// uploadAuth is an optional string at tag 3; when empty it is omitted and reads back as
		/// empty.
		/// </summary>
		private string _uploadAuth = "";
		private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string avatarCustom
		{
			get { return _avatarCustom; }
			set { _avatarCustom = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="avatarCustomCD", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int avatarCustomCD
		{
			get { return _avatarCustomCD; }
			set { _avatarCustomCD = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="uploadAuth", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string uploadAuth
		{
			get { return _uploadAuth; }
			set { _uploadAuth = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

	/// <summary>
	/// Two optional ints at tags 1 and 2; when both are 0 the message encodes to zero bytes and
	/// decodes to the same zeros from the initializers.
	/// </summary>
	[Serializable, ProtoContract(Name="S2CCriticizeInfo")]
	public class S2CCriticizeInfo : IExtensible
	{
		private int _criticize = default(int);
		private int _criticizeLaterCD = default(int);
		private IExtension extensionObject;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="criticize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int criticize
		{
			get { return _criticize; }
			set { _criticize = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="criticizeLaterCD", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int criticizeLaterCD
		{
			get { return _criticizeLaterCD; }
			set { _criticizeLaterCD = value; }
		}
			
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}
}
