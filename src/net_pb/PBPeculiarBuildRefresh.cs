/*
 * Protobuf-net contract PBPeculiarBuildRefresh with thirteen optional integer fields at tags 1 to
 * 13, a nested PBPeculiarMemberInfo message at tag 14 and a repeated integer list at tag 15. The
 * backing fields are declared together at the top, and each property forwards to one of them. The
 * list is exposed without a setter, so the serializer fills the existing instance rather than
 * replacing it. Zero scalars and a null nested message are not written, so a receiver cannot tell
 * an explicit zero from an absent field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PBPeculiarBuildRefresh")]
    public class PBPeculiarBuildRefresh : global::ProtoBuf.IExtensible
    {
        private int _buildId;
        private int _buildLevel;
        private int _geniusId;
        /// <summary>
        /// Created once and never reassigned. Merging a second message into the same instance
        /// appends its tag 15 entries instead of replacing the earlier ones.
        /// </summary>
        private readonly List<int> _geniusIds = new List<int>();
        private int _upgradeId;
        private int _upgradeTime;
        private int _surplusTime;
        private int _upgSpeedUpTime;
        private int _findRefreshTime;
        private int _findDayFree;
        private int _findMustCount;
        private int _findDayTotal;
        private int _findGeniusId;
        private int _findGeniusLine;
        /// <summary>
        /// Nested message reference that stays null unless tag 14 is present in the input or the
        /// caller assigns one.
        /// </summary>
        private PBPeculiarMemberInfo _upgradeMember;
        /// <summary>
        /// Every int property in this class follows the same pattern: optional, varint-encoded and
        /// defaulting to 0. A negative value still encodes, but costs ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int buildId
        {
            get { return _buildId; }
            set { _buildId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"buildLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int buildLevel
        {
            get { return _buildLevel; }
            set { _buildLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"geniusId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int geniusId
        {
            get { return _geniusId; }
            set { _geniusId = value; }
        }
        /// <summary>
        /// Tag 15 sits between tags 3 and 4 in the source, but only the number matters on the wire.
        /// Without IsPacked, each element is written with its own tag and varint, so an empty list
        /// writes nothing and duplicates are kept in order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, Name = @"geniusIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> geniusIds
        {
            get { return _geniusIds; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"upgradeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int upgradeId
        {
            get { return _upgradeId; }
            set { _upgradeId = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"upgradeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int upgradeTime
        {
            get { return _upgradeTime; }
            set { _upgradeTime = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"surplusTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int surplusTime
        {
            get { return _surplusTime; }
            set { _surplusTime = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"upgSpeedUpTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int upgSpeedUpTime
        {
            get { return _upgSpeedUpTime; }
            set { _upgSpeedUpTime = value; }
        }
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"findRefreshTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int findRefreshTime
        {
            get { return _findRefreshTime; }
            set { _findRefreshTime = value; }
        }
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"findDayFree", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int findDayFree
        {
            get { return _findDayFree; }
            set { _findDayFree = value; }
        }
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"findMustCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int findMustCount
        {
            get { return _findMustCount; }
            set { _findMustCount = value; }
        }
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"findDayTotal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int findDayTotal
        {
            get { return _findDayTotal; }
            set { _findDayTotal = value; }
        }
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"findGeniusId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int findGeniusId
        {
            get { return _findGeniusId; }
            set { _findGeniusId = value; }
        }
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"findGeniusLine", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int findGeniusLine
        {
            get { return _findGeniusLine; }
            set { _findGeniusLine = value; }
        }
        /// <summary>
        /// Written as a length-prefixed nested message. DefaultValue(null) matches the field's
        /// initial null, and a null reference is skipped when writing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"upgradeMember", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PBPeculiarMemberInfo upgradeMember
        {
            get { return _upgradeMember; }
            set { _upgradeMember = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Storage for tags this class does not map, such as any numbered above 15 in a newer
        /// schema, so they round-trip through this object.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
