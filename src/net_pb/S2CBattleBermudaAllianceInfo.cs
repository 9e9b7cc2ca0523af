/*
 * Describes one alliance as a flat protobuf-net message with ten optional scalar fields, tags 1 to
 * 10. Each property is a plain get/set over a backing field. Each backing field starts at the
 * value named in its DefaultValue attribute, so an untouched field equals its default and is left
 * off the wire. On read, absent fields keep that default. Lists of these messages are carried by
 * S2CBattleBermudaWarInfos.allianceInfos.
 */
namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBattleBermudaAllianceInfo")]
    public class S2CBattleBermudaAllianceInfo : global::ProtoBuf.IExtensible
    {
        public S2CBattleBermudaAllianceInfo() {}

        /// <summary>
        /// TwosComplement writes the id as a plain varint. An id of 5 takes one byte after the key
        /// byte (1 &lt;&lt; 3 = 8), while any negative id takes ten bytes.
        /// </summary>
        private long _allianceId = default(long);

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long allianceId
        {
            get { return _allianceId; }
            set { _allianceId = value; }
        }

        /// <summary>
        /// The field starts as string.Empty to match DefaultValue(""). A message without tag 2
        /// therefore reads back with an empty name rather than null. The same holds for tags 3 and
        /// 4.
        /// </summary>
        private string _allianceName = string.Empty;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }

        private string _allianceTag = string.Empty;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceTag
        {
            get { return _allianceTag; }
            set { _allianceTag = value; }
        }

        private string _allianceIcon = string.Empty;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"allianceIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceIcon
        {
            get { return _allianceIcon; }
            set { _allianceIcon = value; }
        }

        /// <summary>
        /// The group number is carried as a raw int. 0 is both the default and the value seen when
        /// tag 5 is absent, so a group of 0 cannot be told apart from a missing one.
        /// </summary>
        private int _battleGroup = default(int);

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"battleGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleGroup
        {
            get { return _battleGroup; }
            set { _battleGroup = value; }
        }

        /// <summary>
        /// Tag 6 holds a double. A value of exactly 0.0 matches the default and is not written.
        /// </summary>
        private double _point = default(double);

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(double))]
        public double point
        {
            get { return _point; }
            set { _point = value; }
        }

        /// <summary>
        /// teleportCount (tag 7) and totalTeleportCount (tag 8) are independent fields. This class
        /// does not relate them, so any bound between the two is up to the code that fills them.
        /// </summary>
        private int _teleportCount = default(int);

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"teleportCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teleportCount
        {
            get { return _teleportCount; }
            set { _teleportCount = value; }
        }

        private int _totalTeleportCount = default(int);

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"totalTeleportCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int totalTeleportCount
        {
            get { return _totalTeleportCount; }
            set { _totalTeleportCount = value; }
        }

        /// <summary>
        /// Like every int here, an unset count reads as 0.
        /// </summary>
        private int _memberCount = default(int);

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"memberCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int memberCount
        {
            get { return _memberCount; }
            set { _memberCount = value; }
        }

        private int _occupyWonderTime = default(int);

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"occupyWonderTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int occupyWonderTime
        {
            get { return _occupyWonderTime; }
            set { _occupyWonderTime = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Unknown tags are kept in extensionObject, which is created lazily when createIfMissing
        /// is true. Fields with tags not declared in this class therefore survive a read followed
        /// by a write.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
