/*
 * Declares protobuf-net contracts for two separate payloads: a list of per-group count records,
 * and a three-level container in which S2CTypeMail holds S2CGroupMail entries that in turn hold
 * S2CMaillInfo records. Each nested type is written as a length-delimited sub-message inside its
 * parent. Every list is exposed only through a getter over a pre-allocated field, so the
 * deserializer adds decoded items into the existing list. Required members are emitted on every
 * write, optional ones are dropped while they equal their declared default, and unknown tags are
 * parked in each object's extension slot.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using System.ComponentModel;

namespace net_pb
{
    /// <summary>
    /// Holds a required int group, an optional long arg and a required int num. S2CGroupMail uses
    /// the same group/arg layout under tags 1 and 2, while S2CMaillInfo carries group and arg as
    /// optional members under tags 20 and 21.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CGroupMailNoReadNum")]
    public class S2CGroupMailNoReadNum : IExtensible
    {
        private int _group;
        
        private long _arg;
        
        private int _num;
        [ProtoMember(1, IsRequired = true, Name = @"group", DataFormat = DataFormat.TwosComplement)]
        public int group
        {
            get
            {
                return _group;
            }
            set
            {
                _group = value;
            }
        }
        /// <summary>
        /// Optional long: an arg of 0 is omitted, so readers see 0 both when the sender set 0 and
        /// when it sent nothing. Because the field is a TwosComplement varint, a negative arg takes
        /// ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"arg", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long arg
        {
            get
            {
                return _arg;
            }
            set
            {
                _arg = value;
            }
        }
        /// <summary>
        /// Required even though it follows an optional field. protobuf-net writes members in tag
        /// order, so num goes out after group and, when arg is nonzero, after arg.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"num", DataFormat = DataFormat.TwosComplement)]
        public int num
        {
            get
            {
                return _num;
            }
            set
            {
                _num = value;
            }
        }
        #region IExtensible
        /// <summary>
        /// Filled lazily by Extensible.GetExtensionObject when createIfMissing is true.
        /// Unrecognised tags read from the wire land here and are written back when the object is
        /// serialized again; every contract below uses the same pattern.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }

    /// <summary>
    /// Wraps a repeated list of S2CGroupMailNoReadNum sub-messages under tag 1. An empty list
    /// writes no bytes at all, so an empty message and one that was never filled serialize
    /// identically.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CMailNoReadNum")]
    public class S2CMailNoReadNum : IExtensible
    {
        /// <summary>
        /// Readonly and never reassigned: each decoded entry is added to this same list. Reading
        /// into an instance that already holds entries therefore appends to them rather than
        /// replacing them.
        /// </summary>
        private readonly List<S2CGroupMailNoReadNum> _entry = new List<S2CGroupMailNoReadNum>();
        [ProtoMember(1, Name = @"entry", DataFormat = DataFormat.Default)]
        public List<S2CGroupMailNoReadNum> entry
        {
            get
            {
                return _entry;
            }
        }
        #region IExtensible
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    /// <summary>
    /// The outermost level of the container: an optional int type followed by repeated S2CGroupMail
    /// sub-messages.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CTypeMail")]
    public class S2CTypeMail : IExtensible
    {
        private int _type;
        
        /// <summary>
        /// Pre-allocated and readonly, so callers fill it with Add and the serializer never meets a
        /// null list.
        /// </summary>
        private readonly List<S2CGroupMail> _groupMails = new List<S2CGroupMail>();
        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        /// <summary>
        /// Each element is encoded as its own tag-2 length-delimited record with key byte 0x12 (2
        /// &lt;&lt; 3 | 2 = 18), one record per list entry, in list order.
        /// </summary>
        [ProtoMember(2, Name = @"groupMails", DataFormat = DataFormat.Default)]
        public List<S2CGroupMail> groupMails
        {
            get
            {
                return _groupMails;
            }
        }
        #region IExtensible
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    /// <summary>
    /// Holds a required group, an optional long arg and the repeated S2CMaillInfo records. The
    /// group/arg tags match S2CGroupMailNoReadNum tag for tag.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CGroupMail")]
    public class S2CGroupMail : IExtensible
    {
        
        private int _group;
        
        private long _arg;
        
        private readonly List<S2CMaillInfo> _mails = new List<S2CMaillInfo>();
        [ProtoMember(1, IsRequired = true, Name = @"group", DataFormat = DataFormat.TwosComplement)]
        public int group
        {
            get
            {
                return _group;
            }
            set
            {
                _group = value;
            }
        }
        [ProtoMember(2, IsRequired = false, Name = @"arg", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long arg
        {
            get
            {
                return _arg;
            }
            set
            {
                _arg = value;
            }
        }
        /// <summary>
        /// Each S2CMaillInfo is nested as a tag-3 length-delimited sub-message with key 0x1A (3
        /// &lt;&lt; 3 | 2 = 26).
        /// </summary>
        [ProtoMember(3, Name = @"mails", DataFormat = DataFormat.Default)]
        public List<S2CMaillInfo> mails
        {
            get
            {
                return _mails;
            }
        }
        #region IExtensible
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }

    /// <summary>
    /// A single record with 32 tagged members numbered 1 to 32. The tag numbers, not the order of
    /// the backing fields, fix the wire layout, so branch_type (tag 3) is written before from (tag
    /// 4) even though its field is declared later.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CMaillInfo")]
    public class S2CMaillInfo : IExtensible
    {
        private long _id;
        
        private int _type;
        
        /// <summary>
        /// _from, _title and _content have no string.Empty initializer. A freshly constructed
        /// record therefore holds null in these required members until they are assigned or read.
        /// </summary>
        private string _from;
        
        private long _fromer_id;
        
        private string _title;
        
        private string _content;
        
        private int _state;
        
        private int _mark;

        private int _time;

        private int _branch_type;

        #region KingdomWar
		/// <summary>
		/// The optional strings start as string.Empty to match their DefaultValue(""). A record
		/// that never received tag 13 reads back "" rather than null, and an empty value is not
		/// written.
		/// </summary>
		private string _to = string.Empty;

        private long _to_id;
        #endregion /*KingdomWar*/

        private int _send;

        private string _reportType = string.Empty;

        private string _subTitle = string.Empty;

        /// <summary>
        /// Stays null unless it is assigned or tag 18 arrives. With DefaultValue(null), a null
        /// reference is simply not written.
        /// </summary>
        private S2CAccessory _accessory;

        private bool _need_change;

        private int _group;

		private long _arg;

		private string _from_avatar = string.Empty;

		private string _to_avatar = string.Empty;

		private bool _button_state;

		private bool _have_reward;

        private readonly List<string> _params = new List<string>();

        private string _from_avatar_custom = string.Empty;

        private string _to_avatar_custom = string.Empty;

        private string _goodsId = string.Empty;

        private int _goodsStartTime;
        
        private int _goodsEndTime;
        
        private int _goodsChannel;
		
		private int _goodsOs;
		
		private string _from_alliance = string.Empty;
		/// <summary>
		/// Required long. As a TwosComplement varint, an id of 1 encodes as 0x08 0x01, while a
		/// negative id costs ten value bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public long id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        [ProtoMember(3, IsRequired = false, Name = @"branch_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int branch_type
        {
            get
            {
                return _branch_type;
            }
            set
            {
                _branch_type = value;
            }
        }
        /// <summary>
        /// Required string: it is written even when empty, as key 0x22 (4 &lt;&lt; 3 | 2 = 34)
        /// followed by a zero length byte.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"from", DataFormat = DataFormat.Default)]
        public string from
        {
            get
            {
                return _from;
            }
            set
            {
                _from = value;
            }
        }
        [ProtoMember(5, IsRequired = false, Name = @"fromer_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long fromer_id
        {
            get
            {
                return _fromer_id;
            }
            set
            {
                _fromer_id = value;
            }
        }
        /// <summary>
        /// Optional, unlike from at tag 4: an empty from is still written, but an empty from_avatar
        /// is not.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"from_avatar", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string from_avatar
        {
            get
            {
                return _from_avatar;
            }
            set
            {
                _from_avatar = value;
            }
        }
        /// <summary>
        /// The compact accessor behaves like the others: "" is skipped on write, and "" is also
        /// what an absent tag 7 leaves behind.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"from_alliance", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string from_alliance
        {
            get { return _from_alliance; }
            set { _from_alliance = value; }
        }

        [ProtoMember(8, IsRequired = true, Name = @"title", DataFormat = DataFormat.Default)]
        public string title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }

        /// <summary>
        /// title and content (tags 8 and 9) are required like from, so both are emitted on every
        /// write even when they are empty strings.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get
            {
                return _content;
            }
            set
            {
                _content = value;
            }
        }
        /// <summary>
        /// state, mark and time (tags 10 to 12) are required ints. Each is emitted as a key byte
        /// plus at least one value byte, even when the value is 0.
        /// </summary>
        [ProtoMember(10, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }
        [ProtoMember(11, IsRequired = true, Name = @"mark", DataFormat = DataFormat.TwosComplement)]
        public int mark
        {
            get
            {
                return _mark;
            }
            set
            {
                _mark = value;
            }
        }
        /// <summary>
        /// Required, so a time of 0 is still emitted, unlike the optional ints further down. It
        /// costs two bytes: 0x60 (12 &lt;&lt; 3) and 0x00.
        /// </summary>
        [ProtoMember(12, IsRequired = true, Name = @"time", DataFormat = DataFormat.TwosComplement)]
        public int time
        {
            get
            {
                return _time;
            }
            set
            {
                _time = value;
            }
        }
        #region KingdomWar
		[ProtoMember(13, IsRequired = false, Name = @"to", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string to
		{
			get
			{
				return _to;
			}
			set
			{
				_to = value;
			}
		}
		/// <summary>
		/// Optional long: 0 is skipped on write, and 0 is also what a missing tag 14 leaves.
		/// </summary>
		[ProtoMember(14, IsRequired = false, Name = @"to_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(long))]
		public long to_id
		{
			get
			{
				return _to_id;
			}
			set
			{
				_to_id = value;
			}
		}
        #endregion /*KingdomWar*/
        [ProtoMember(15, IsRequired = false, Name = @"send", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int send
        {
            get
            {
                return _send;
            }
            set
            {
                _send = value;
            }
        }
        /// <summary>
        /// From tag 16 on, every key needs two varint bytes. reportType's key is 0x82 0x01, because
        /// 16 &lt;&lt; 3 | 2 = 130.
        /// </summary>
        [ProtoMember(16, IsRequired = false, Name = @"reportType", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string reportType
        {
            get
            {
                return _reportType;
            }
            set
            {
                _reportType = value;
            }
        }
        [ProtoMember(17, IsRequired = false, Name = @"subTitle", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string subTitle
        {
            get
            {
                return _subTitle;
            }
            set
            {
                _subTitle = value;
            }
        }
        /// <summary>
        /// A nested optional message. When non-null it is written as a tag-18 length-delimited
        /// block with key 0x92 0x01 (18 &lt;&lt; 3 | 2 = 146).
        /// </summary>
        [ProtoMember(18, IsRequired = false, Name = @"accessory", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CAccessory accessory
        {
            get
            {
                return _accessory;
            }
            set
            {
                _accessory = value;
            }
        }
        /// <summary>
        /// Optional bool: false is not written, and true goes out as key 0x98 0x01 (19 &lt;&lt; 3 =
        /// 152) followed by 0x01.
        /// </summary>
        [ProtoMember(19, IsRequired = false, Name = @"need_change", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool need_change
        {
            get
            {
                return _need_change;
            }
            set
            {
                _need_change = value;
            }
        }
        /// <summary>
        /// The same group/arg pair as on the container types, but here under tags 20 and 21 and
        /// optional, so a value of 0 is not written.
        /// </summary>
        [ProtoMember(20, IsRequired = false, Name = @"group", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int group
        {
            get
            {
                return _group;
            }
            set
            {
                _group = value;
            }
        }
		[ProtoMember(21, IsRequired = false, Name = @"arg", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(long))]
		public long arg
		{
			get
			{
				return _arg;
			}
			set
			{
				_arg = value;
			}
		}
		[ProtoMember(22, IsRequired = false, Name = @"to_avatar", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string to_avatar
		{
			get
			{
				return _to_avatar;
			}
			set
			{
				_to_avatar = value;
			}
		}
		[ProtoMember(23, IsRequired = false, Name = @"button_state", DataFormat = DataFormat.Default)]
		[DefaultValue(default(bool))]
		public bool button_state
		{
			get
			{
				return _button_state;
			}
			set
			{
				_button_state = value;
			}
		}
		[ProtoMember(24, IsRequired = false, Name = @"have_reward", DataFormat = DataFormat.Default)]
		[DefaultValue(default(bool))]
		public bool have_reward
		{
			get
			{
				return _have_reward;
			}
			set
			{
				_have_reward = value;
			}
		}
		/// <summary>
		/// params is a C# keyword, hence the @ prefix. On the wire each string is a separate tag-25
		/// record with key 0xCA 0x01 (25 &lt;&lt; 3 | 2 = 202), and an empty list adds nothing.
		/// </summary>
		[ProtoMember(25, Name = @"params", DataFormat = DataFormat.Default)]
		public List<string> @params
		{
			get
			{
				return _params;
			}
		}
		[ProtoMember(26, IsRequired = false, Name = @"from_avatar_custom", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string from_avatar_custom
        {
            get
            {
                return _from_avatar_custom;
            }
            set
            {
                _from_avatar_custom = value;
            }
        }
        [ProtoMember(27, IsRequired = false, Name = @"to_avatar_custom", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string to_avatar_custom
        {
            get
            {
                return _to_avatar_custom;
            }
            set
            {
                _to_avatar_custom = value;
            }
        }
        [ProtoMember(28, IsRequired = false, Name = @"goodsId", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string goodsId
        {
            get
            {
                return _goodsId;
            }
            set
            {
                _goodsId = value;
            }
        }
        /// <summary>
        /// goodsStartTime and goodsEndTime are separate optional ints. Each reads back as 0 when
        /// its tag is absent, and each is skipped on write while it is 0.
        /// </summary>
        [ProtoMember(29, IsRequired = false, Name = @"goodsStartTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int goodsStartTime
        {
            get
            {
                return _goodsStartTime;
            }
            set
            {
                _goodsStartTime = value;
            }
        }
        [ProtoMember(30, IsRequired = false, Name = @"goodsEndTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int goodsEndTime
        {
            get
            {
                return _goodsEndTime;
            }
            set
            {
                _goodsEndTime = value;
            }
        }
        [ProtoMember(31, IsRequired = false, Name = @"goodsChannel", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int goodsChannel
        {
            get
            {
                return _goodsChannel;
            }
            set
            {
                _goodsChannel = value;
            }
		}
		/// <summary>
		/// The highest tag in the record: tag 32 with the varint wire type gives key 256, which
		/// encodes as 0x80 0x02.
		/// </summary>
		[ProtoMember(32, IsRequired = false, Name = @"goodsOs", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int goodsOs
		{
			get
			{
				return _goodsOs;
			}
			set
			{
				_goodsOs = value;
			}
		}
		#region IExtensible
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
}
