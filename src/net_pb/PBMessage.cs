/*
 * Declares protobuf-net data contracts for messages sent from server to client. S2CAccessory
 * bundles optional sub-messages such as rewards, gathering, transport, fight mails, watch mails
 * and invites, and most of the other classes here are the shapes those slots hold. A reader
 * deserializes an S2CAccessory with protobuf-net and then checks which reference members came back
 * non-null. Nested classes, such as S2CFightMail holding two S2CTeam and S2CWatchMail holding an
 * S2CDefendFormation, are filled recursively by the same serializer. None of the classes holds
 * logic, and every one keeps fields with undeclared tag numbers in a lazily created extension
 * object. On the wire, fields are identified by their tag numbers, not by property names.
 */
namespace net_pb
{
    /// <summary>
    /// An envelope whose twelve message-typed members (tags 1–12) start null and stay null unless
    /// the matching tag arrives, so code reading it must null-check every slot before use. Only tag
    /// 13 is a plain int. Nothing in the class restricts how many slots may be set at once, so a
    /// sender can fill several and a reader may see several.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="S2CAccessory")]
    [System.Serializable]
    public class S2CAccessory : ProtoBuf.IExtensible
    {
        private net_pb.S2CActivityRewards _rewards;

        /// <summary>
        /// A nested message uses wire type 2, so tag 1 is keyed by the byte (1&lt;&lt;3)|2 = 0x0A,
        /// followed by the length of the embedded S2CActivityRewards. With IsRequired=false and
        /// DefaultValue(null), a null value writes nothing at all.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired=false, Name="rewards", DataFormat=ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public net_pb.S2CActivityRewards rewards
        {
            get
            {
                return this._rewards;
            }

            set
            {
                this._rewards = value;
            }
        }

        private net_pb.S2CResourceGath _gath;

        /// <summary>
        /// Tag 2 is keyed by the byte 0x12 ((2&lt;&lt;3)|2), then a length-prefixed
        /// S2CResourceGath. Renumbering this member, or any other here, would make existing peers
        /// read it into the wrong slot, because only the number travels.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired=false, Name="gath", DataFormat=ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public net_pb.S2CResourceGath gath
        {
            get
            {
                return this._gath;
            }

            set
            {
                this._gath = value;
            }
        }
        
        private net_pb.S2CTransport _transport;

        [ProtoBuf.ProtoMember(3, IsRequired=false, Name="transport", DataFormat=ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public net_pb.S2CTransport transport
        {
            get
            {
                return this._transport;
            }

            set
            {
                this._transport = value;
            }
        }
        
        private net_pb.S2CFightMail _fightMail;

        /// <summary>
        /// This slot carries an S2CFightMail, whose own attacker, defenser and attackOrdefen
        /// members are required. So when this slot is non-null, those three are expected inside it.
        /// </summary>
        [ProtoBuf.ProtoMember(4, IsRequired=false, Name="fightMail", DataFormat=ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public net_pb.S2CFightMail fightMail
        {
            get
            {
                return this._fightMail;
            }

            set
            {
                this._fightMail = value;
            }
        }
        
        private net_pb.S2CBeWatch _beWatch;

        [ProtoBuf.ProtoMember(5, IsRequired=false, Name="beWatch", DataFormat=ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public net_pb.S2CBeWatch beWatch
        {
            get
            {
                return this._beWatch;
            }

            set
            {
                this._beWatch = value;
            }
        }

        private net_pb.S2CWatchMail _watchMail;

        /// <summary>
        /// This slot carries an S2CWatchMail, which nests an S2CDefendFormation and two ship lists.
        /// A single accessory can therefore hold a deep tree of messages under this one tag.
        /// </summary>
        [ProtoBuf.ProtoMember(6, IsRequired=false, Name="watchMail", DataFormat=ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public net_pb.S2CWatchMail watchMail
        {
            get
            {
                return this._watchMail;
            }

            set
            {
                this._watchMail = value;
            }
        }
        
        private net_pb.PBPoint _point;

        /// <summary>
        /// PBPoint is optional here, whereas S2CWatchMail marks its own point as required. A null
        /// value here simply means no tag 7 was sent.
        /// </summary>
        [ProtoBuf.ProtoMember(7, IsRequired=false, Name="point", DataFormat=ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public net_pb.PBPoint point
        {
            get
            {
                return this._point;
            }

            set
            {
                this._point = value;
            }
        }
        
        private net_pb.PBStringKeyValue _name;

        /// <summary>
        /// Despite the name, this is a PBStringKeyValue message rather than a string, so its key
        /// byte for tag 8 is (8&lt;&lt;3)|2 = 0x42, followed by the message length.
        /// </summary>
        [ProtoBuf.ProtoMember(8, IsRequired=false, Name="name", DataFormat=ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public net_pb.PBStringKeyValue name
        {
            get
            {
                return this._name;
            }

            set
            {
                this._name = value;
            }
        }

        private net_pb.PBInt _count;

        /// <summary>
        /// This is a wrapped PBInt message, not a bare int. A null reference means the tag was
        /// absent, so a present count that holds zero stays distinct from no count. isMoppingUp
        /// below cannot make that distinction.
        /// </summary>
        [ProtoBuf.ProtoMember(9, IsRequired=false, Name="count", DataFormat=ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public net_pb.PBInt count
        {
            get
            {
                return this._count;
            }

            set
            {
                this._count = value;
            }
        }

        private net_pb.S2CAllianceInviteMail _Invite;

        /// <summary>
        /// The property and the wire name both keep the capital I. Code that looks members up by
        /// name must use "Invite", not "invite".
        /// </summary>
        [ProtoBuf.ProtoMember(10, IsRequired=false, Name="Invite", DataFormat=ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public net_pb.S2CAllianceInviteMail Invite
        {
            get
            {
                return this._Invite;
            }

            set
            {
                this._Invite = value;
            }
        }

        private net_pb.S2CMiniWonderMail _miniWonder;

        [ProtoBuf.ProtoMember(11, IsRequired=false, Name="miniWonder", DataFormat=ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public net_pb.S2CMiniWonderMail miniWonder
        {
            get
            {
                return this._miniWonder;
            }

            set
            {
                this._miniWonder = value;
            }
        }
        private net_pb.S2CMaillSkillUse _useSkills;

        /// <summary>
        /// Tag 12 holds an S2CMaillSkillUse message, with the type name used exactly as spelled.
        /// Like the other slots, it is omitted when null.
        /// </summary>
        [ProtoBuf.ProtoMember(12, IsRequired=false, Name="useSkills", DataFormat=ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public net_pb.S2CMaillSkillUse useSkills
        {
            get
            {
                return this._useSkills;
            }

            set
            {
                this._useSkills = value;
            }
        }

        /// <summary>
        /// This is a plain int defaulting to 0, and protobuf-net omits it when it equals the
        /// DefaultValue. An absent tag and an explicit 0 therefore read back the same. A value of 1
        /// is written as key 0x68 ((13&lt;&lt;3)|0) then 0x01. With TwosComplement, a negative
        /// value takes ten bytes because it is sign-extended to 64 bits.
        /// </summary>
        private int _isMoppingUp = default(int);

        [ProtoBuf.ProtoMember(13, IsRequired = false, Name = "isMoppingUp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValueAttribute(default(int))]
        public int isMoppingUp
        {
            get
            {
                return this._isMoppingUp;
            }
            set
            {
                this._isMoppingUp = value;
            }
        }

        /// <summary>
        /// Holds fields whose tag numbers this class does not declare, so that data from a peer
        /// with more fields survives a deserialize-then-serialize round trip. It starts null.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Because this is an explicit interface implementation, it is reachable only through an
        /// IExtensible reference. Extensible.GetExtensionObject creates the store on demand only
        /// when createIfMissing is true; otherwise it returns whatever is already there, which may
        /// be null.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
   
      /// <summary>
      /// Holds two repeated fields. protobuf-net appends each incoming element to the existing
      /// list, so deserializing into an instance that already has items merges the new data rather
      /// than replacing it.
      /// </summary>
      [ProtoBuf.ProtoContract(Name="S2CMiniWonderMail")]
    [System.Serializable]
    public class S2CMiniWonderMail : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// There is no setter, so the serializer fills the list in place through the getter. An
        /// empty list writes no bytes and decodes back as an empty list, never as null.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name="idPoint", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<net_pb.PBArg3> idPoint
        {
            get
            {
                return this._idPoint;
            }
        }

        [ProtoBuf.ProtoMember(2, Name="rewards", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<net_pb.PBReward> rewards
        {
            get
            {
                return this._rewards;
            }
        }

        /// <summary>
        /// These lists are created with the instance so the getters never return null. Readonly
        /// stops callers from swapping a list out, though they can still Clear or Add.
        /// </summary>
        private readonly System.Collections.Generic.List<net_pb.PBArg3> _idPoint = new System.Collections.Generic.List<net_pb.PBArg3>();
        private readonly System.Collections.Generic.List<net_pb.PBReward> _rewards = new System.Collections.Generic.List<net_pb.PBReward>();

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
      }
      
      /// <summary>
      /// Every string member starts as string.Empty, which matches DefaultValue(""). An empty name
      /// is therefore not sent and decodes back as empty rather than null.
      /// </summary>
      [ProtoBuf.ProtoContract(Name="S2CAllianceInviteMail")]
    [System.Serializable]
    public class S2CAllianceInviteMail : ProtoBuf.IExtensible
    {
        private string _roleName = string.Empty;

        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "roleName", DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string roleName
        {
            get
            {
                return this._roleName;
            }
            set
            {
                this._roleName = value;
            }
        }
        
        private long _allianceId = default(long);

        /// <summary>
        /// A 64-bit id sent as a varint. For example, 300 becomes 0xAC 0x02 and any value below 128
        /// takes one byte, but a negative id costs ten bytes. The value 0 is never written.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = "allianceId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValueAttribute(default(long))]
        public long allianceId
        {
            get
            {
                return this._allianceId;
            }
            set
            {
                this._allianceId = value;
            }
        }
        private string _allianceName = string.Empty;

        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "allianceName", DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string allianceName
        {
            get
            {
                return this._allianceName;
            }
            set
            {
                this._allianceName = value;
            }
        }
        private string _allianceTag = string.Empty;

        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = "allianceTag", DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string allianceTag
        {
            get
            {
                return this._allianceTag;
            }
            set
            {
                this._allianceTag = value;
            }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
      
      /// <summary>
      /// Pairs a role id with an optional PBPoint. A roleId of 0 is not written, so a zero id and a
      /// missing id decode identically.
      /// </summary>
      [ProtoBuf.ProtoContract(Name="S2CAllianceMemberPoint")]
    [System.Serializable]
    public class S2CAllianceMemberPoint : ProtoBuf.IExtensible
    {
        private long _roleId = default(long);

        [ProtoBuf.ProtoMember(1, IsRequired=false, Name="roleId", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValueAttribute(default(long))]
        public long roleId
        {
            get
            {
                return this._roleId;
            }
            set
            {
                this._roleId = value;
            }
        }
          private net_pb.PBPoint _point;

        [ProtoBuf.ProtoMember(2, IsRequired=false, Name="point", DataFormat=ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public net_pb.PBPoint point
        {
            get
            {
                return this._point;
            }

            set
            {
                this._point = value;
            }
        }
          
        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
      
    /// <summary>
    /// Holds only a repeated PBReward list under tag 1. This is the same tag and shape as the first
    /// field of S2CActivityRewards, so the two types read tag-1 bytes the same way but remain
    /// distinct classes.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="S2CDeliverReward")]
    [System.Serializable]
    public class S2CDeliverReward : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        [ProtoBuf.ProtoMember(1, Name="rewards", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<net_pb.PBReward> rewards
        {
            get
            {
                return this._rewards;
            }
        }

        private readonly System.Collections.Generic.List<net_pb.PBReward> _rewards = new System.Collections.Generic.List<net_pb.PBReward>();

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
      }
    
    /// <summary>
    /// Combines two repeated lists with four optional scalars. All four scalars default to 0 and
    /// are dropped from the output when 0, so a reader sees 0 for anything the sender left out.
    /// </summary>
    [ProtoBuf.ProtoContract(Name="S2CActivityRewards")]
    [System.Serializable]
    public class S2CActivityRewards : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension extensionObject;
        [ProtoBuf.ProtoMember(1, Name="rewards", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<net_pb.PBReward> rewards
        {
            get
            {
                return this._rewards;
            }
        }
        
        /// <summary>
        /// A repeated int written unpacked, so every element gets its own key. For example, gifts
        /// [5, 7] is written as 0x10 0x05 0x10 0x07, where 0x10 is (2&lt;&lt;3)|0.
        /// </summary>
        [ProtoBuf.ProtoMember(2, Name="gifts", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> gifts
        {
            get
            {
                return this._gifts;
            }
        }

        private long _arg = default(long);

        /// <summary>
        /// A 64-bit value encoded as a varint. As with the int members, a value of 0 is omitted and
        /// a negative value takes ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "arg", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValueAttribute(default(long))]
        public long arg
        {
            get
            {
                return this._arg;
            }
            set
            {
                this._arg = value;
            }
        }
        private int _pirate = default(int);

        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = "pirate", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValueAttribute(default(int))]
        public int pirate
        {
            get
            {
                return this._pirate;
            }
            set
            {
                this._pirate = value;
            }
        }
        private int _activityType = default(int);

        /// <summary>
        /// activityType and eventType are separate tags (5 and 6) with no link enforced between
        /// them. Any pairing rules belong to the code that reads them.
        /// </summary>
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = "activityType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValueAttribute(default(int))]
        public int activityType
        {
            get
            {
                return this._activityType;
            }
            set
            {
                this._activityType = value;
            }
        }
        private int _eventType = default(int);

        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = "eventType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValueAttribute(default(int))]
        public int eventType
        {
            get
            {
                return this._eventType;
            }
            set
            {
                this._eventType = value;
            }
        }
        /// <summary>
        /// The backing lists are declared after the properties that expose them. Member order in
        /// the class does not affect wire layout, because protobuf-net writes members in tag-number
        /// order.
        /// </summary>
        private readonly System.Collections.Generic.List<net_pb.PBReward> _rewards = new System.Collections.Generic.List<net_pb.PBReward>();
        private readonly System.Collections.Generic.List<int> _gifts = new System.Collections.Generic.List<int>();

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
      }
      
      /// <summary>
      /// Mixes optional and required members. point (6) and name (7) are IsRequired and carry no
      /// DefaultValue attribute, so protobuf-net does not skip them as defaults the way it skips
      /// the optional ones.
      /// </summary>
      [ProtoBuf.ProtoContract(Name="S2CWatchMail")]
    [System.Serializable]
    public class S2CWatchMail : ProtoBuf.IExtensible
    {
        private net_pb.PBRewardList _rewards;

        /// <summary>
        /// Rewards here come wrapped in a PBRewardList message, unlike the bare
        /// List&lt;PBReward&gt; in S2CActivityRewards. Null means no rewards block was sent.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired=false, Name="rewards", DataFormat=ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public net_pb.PBRewardList rewards
        {
            get
            {
                return this._rewards;
            }

            set
            {
                this._rewards = value;
            }
        }

        private net_pb.S2CDefendFormation _defend;

        [ProtoBuf.ProtoMember(2, IsRequired=false, Name="defend", DataFormat=ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(null)]
        public net_pb.S2CDefendFormation defend
        {
            get
            {
                return this._defend;
            }

            set
            {
                this._defend = value;
            }
        }
        
        /// <summary>
        /// ship and ship_help hold the same element type under tags 3 and 4. The tag alone decides
        /// which list an incoming S2CGridWarShip is added to.
        /// </summary>
        [ProtoBuf.ProtoMember(3, Name="ship", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<net_pb.S2CGridWarShip> ship
        {
            get
            {
                return this._ship;
            }
        }

        [ProtoBuf.ProtoMember(4, Name="ship_help", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<net_pb.S2CGridWarShip> ship_help
        {
            get
            {
                return this._ship_help;
            }
        }

        private int _watch_level = default(int);

        /// <summary>
        /// 0 is omitted on the wire, so a watch level of 0 and an unsent watch level read back
        /// alike.
        /// </summary>
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = "watch_level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValueAttribute(default(int))]
        public int watch_level
        {
            get
            {
                return this._watch_level;
            }
            set
            {
                this._watch_level = value;
            }
        }
        private net_pb.PBPoint _point;

        [ProtoBuf.ProtoMember(6, IsRequired = true, Name = "point", DataFormat = ProtoBuf.DataFormat.Default)]
        public net_pb.PBPoint point
        {
            get
            {
                return this._point;
            }
            set
            {
                this._point = value;
            }
        }
        /// <summary>
        /// Starts null, unlike aliance_tag, which starts as string.Empty. A fresh instance that is
        /// never filled therefore reports name as null.
        /// </summary>
        private string _name;

        [ProtoBuf.ProtoMember(7, IsRequired = true, Name = "name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }
        private string _aliance_tag = string.Empty;

        [ProtoBuf.ProtoMember(8, IsRequired = false, Name = "aliance_tag", DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string aliance_tag
        {
            get
            {
                return this._aliance_tag;
            }
            set
            {
                this._aliance_tag = value;
            }
        }

        private bool _is_wonder = default(bool);

        /// <summary>
        /// A bool travels as a varint 0 or 1. Since false equals the default and is not sent, only
        /// true appears on the wire, as key 0x48 ((9&lt;&lt;3)|0) followed by 0x01.
        /// </summary>
        [ProtoBuf.ProtoMember(9, IsRequired = false, Name = "is_wonder", DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool is_wonder
        {
            get
            {
                return this._is_wonder;
            }
            set
            {
                this._is_wonder = value;
            }
        }
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Both ship lists exist from construction, so code can call Add or enumerate them without
        /// a null check even when the message carried no ships.
        /// </summary>
        private readonly System.Collections.Generic.List<net_pb.S2CGridWarShip> _ship = new System.Collections.Generic.List<net_pb.S2CGridWarShip>();
        private readonly System.Collections.Generic.List<net_pb.S2CGridWarShip> _ship_help = new System.Collections.Generic.List<net_pb.S2CGridWarShip>();

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
      }
      
      /// <summary>
      /// Holds scalar stats plus three repeated lists for planes, ships and submarines. currentHp
      /// and maxHp travel as independent fields and are stored exactly as received, so any relation
      /// between them is left to the code that fills or reads them.
      /// </summary>
      [ProtoBuf.ProtoContract(Name="S2CDefendFormation")]
    [System.Serializable]
    public class S2CDefendFormation : ProtoBuf.IExtensible
    {
        private int _infoId = default(int);

        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = "infoId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValueAttribute(default(int))]
        public int infoId
        {
            get
            {
                return this._infoId;
            }
            set
            {
                this._infoId = value;
            }
        }
        private int _level = default(int);

        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = "level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValueAttribute(default(int))]
        public int level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
            }
        }
        private int _currentHp = default(int);

        /// <summary>
        /// 0 is not written, so a formation at 0 hp decodes with currentHp 0 whether or not the tag
        /// was present.
        /// </summary>
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "currentHp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValueAttribute(default(int))]
        public int currentHp
        {
            get
            {
                return this._currentHp;
            }
            set
            {
                this._currentHp = value;
            }
        }
        [ProtoBuf.ProtoMember(4, Name="battlePlane", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<net_pb.PBIntPlaneInfo> battlePlane
        {
            get
            {
                return this._battlePlane;
            }
        }

        /// <summary>
        /// This is the same element type as S2CWatchMail.ship, so a watch mail can carry
        /// S2CGridWarShip entries both at its top level and inside defend.
        /// </summary>
        [ProtoBuf.ProtoMember(5, Name="ship", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<net_pb.S2CGridWarShip> ship
        {
            get
            {
                return this._ship;
            }
        }

        private int _colorQuality = default(int);

        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = "colorQuality", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValueAttribute(default(int))]
        public int colorQuality
        {
            get
            {
                return this._colorQuality;
            }
            set
            {
                this._colorQuality = value;
            }
        }
        private int _maxHp = default(int);

        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = "maxHp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValueAttribute(default(int))]
        public int maxHp
        {
            get
            {
                return this._maxHp;
            }
            set
            {
                this._maxHp = value;
            }
        }

        /// <summary>
        /// Tag 8 comes after maxHp (tag 7). New fields must take unused numbers so that older
        /// readers either skip them or keep them in the extension object.
        /// </summary>
        [ProtoBuf.ProtoMember(8, Name="submarines", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<net_pb.PBSubmarine> submarines
        {
            get
            {
                return this._submarines;
            }
        }
        
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// All three repeated lists are created up front, so the getters for battlePlane, ship and
        /// submarines always return a list, which is empty when nothing arrived.
        /// </summary>
        private readonly System.Collections.Generic.List<net_pb.PBIntPlaneInfo> _battlePlane = new System.Collections.Generic.List<net_pb.PBIntPlaneInfo>();
        private readonly System.Collections.Generic.List<net_pb.S2CGridWarShip> _ship = new System.Collections.Generic.List<net_pb.S2CGridWarShip>();
        private readonly System.Collections.Generic.List<net_pb.PBSubmarine> _submarines = new System.Collections.Generic.List<net_pb.PBSubmarine>();

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
      }
      
      /// <summary>
      /// Holds two required names and two optional alliance tags. The required names start null,
      /// while the tags start empty, so a sender must set both names explicitly.
      /// </summary>
      [ProtoBuf.ProtoContract(Name="S2CBeWatch")]
    [System.Serializable]
    public class S2CBeWatch : ProtoBuf.IExtensible
    {
        private string _watcher_name;

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = "watcher_name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string watcher_name
        {
            get
            {
                return this._watcher_name;
            }
            set
            {
                this._watcher_name = value;
            }
        }
        private string _be_watcher_name;

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = "be_watcher_name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string be_watcher_name
        {
            get
            {
                return this._be_watcher_name;
            }
            set
            {
                this._be_watcher_name = value;
            }
        }
        private string _watcher_alliance_tag = string.Empty;

        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = "watcher_alliance_tag", DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string watcher_alliance_tag
        {
            get
            {
                return this._watcher_alliance_tag;
            }
            set
            {
                this._watcher_alliance_tag = value;
            }
        }
        private string _be_watcher_alliance_tag = string.Empty;

        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = "be_watcher_alliance_tag", DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string be_watcher_alliance_tag
        {
            get
            {
                return this._be_watcher_alliance_tag;
            }
            set
            {
                this._be_watcher_alliance_tag = value;
            }
        }
        private int _soutType = default(int);

        /// <summary>
        /// An int with no range check, and 0 is omitted on the wire. A reader sees 0 when the
        /// sender left soutType unset.
        /// </summary>
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = "soutType", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValueAttribute(default(int))]
        public int soutType
        {
            get
            {
                return this._soutType;
            }
            set
            {
                this._soutType = value;
            }
        }
        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
      }
      
      /// <summary>
      /// attacker, defenser and attackOrdefen are all required. Because attackOrdefen has no
      /// DefaultValue, a 0 is still written, as key 0x18 ((3&lt;&lt;3)|0) then 0x00.
      /// </summary>
      [ProtoBuf.ProtoContract(Name="S2CFightMail")]
    [System.Serializable]
    public class S2CFightMail : ProtoBuf.IExtensible
    {
        private net_pb.S2CTeam _attacker;

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = "attacker", DataFormat = ProtoBuf.DataFormat.Default)]
        public net_pb.S2CTeam attacker
        {
            get
            {
                return this._attacker;
            }
            set
            {
                this._attacker = value;
            }
        }
        private net_pb.S2CTeam _defenser;

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = "defenser", DataFormat = ProtoBuf.DataFormat.Default)]
        public net_pb.S2CTeam defenser
        {
            get
            {
                return this._defenser;
            }
            set
            {
                this._defenser = value;
            }
        }
        private int _attackOrdefen = default(int);

        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = "attackOrdefen", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int attackOrdefen
        {
            get
            {
                return this._attackOrdefen;
            }
            set
            {
                this._attackOrdefen = value;
            }
        }
        private int _fightId = default(int);

        /// <summary>
        /// Optional, unlike the three members before it, so a fightId of 0 is not sent and reads
        /// back as 0.
        /// </summary>
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = "fightId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValueAttribute(default(int))]
        public int fightId
        {
            get
            {
                return this._fightId;
            }
            set
            {
                this._fightId = value;
            }
        }
          private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
      }
      
      /// <summary>
      /// Used for both sides of S2CFightMail: one required leader plus any number of helpers. An
      /// empty helper list writes nothing and reads back as empty.
      /// </summary>
      [ProtoBuf.ProtoContract(Name="S2CTeam")]
    [System.Serializable]
    public class S2CTeam : ProtoBuf.IExtensible
    {
        private net_pb.S2CFightFighter _leader;

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = "leader", DataFormat = ProtoBuf.DataFormat.Default)]
        public net_pb.S2CFightFighter leader
        {
            get
            {
                return this._leader;
            }
            set
            {
                this._leader = value;
            }
        }
        [ProtoBuf.ProtoMember(2, Name="helper", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<net_pb.S2CFightHelper> helper
        {
            get
            {
                return this._helper;
            }
        }

        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Created with the instance so helper is never null. Repeated deserialization into the
        /// same S2CTeam appends more helpers rather than replacing them.
        /// </summary>
        private readonly System.Collections.Generic.List<net_pb.S2CFightHelper> _helper = new System.Collections.Generic.List<net_pb.S2CFightHelper>();

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
      }
  }
