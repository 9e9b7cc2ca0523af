/*
 * Describes one alliance entry with twelve optional fields, tags 1 to 12: identity strings, power,
 * battle zone, points, member count, group, state, wins and rank. protobuf-net reads and writes
 * each field through its property. Ints and longs use varint encoding, strings are
 * length-prefixed, and a value equal to its DefaultValue is skipped on write. S2CBattleTopTime
 * collects these objects in its battleTopAlliances list, and tags not declared here are parked in
 * extensionObject.
 */
using System;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBattleTopAlliance")]
    public class S2CBattleTopAlliance : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// allianceId and alliancePower are longs, so they carry 64-bit values. Both decode to 0
        /// when their tag is absent.
        /// </summary>
        private long _allianceId;
        /// <summary>
        /// The strings start empty, so an absent tag reads back as "" rather than null.
        /// </summary>
        private string _allianceName = string.Empty;
        private string _allianceTag = string.Empty;
        private string _allianceIcon = string.Empty;
        private long _alliancePower;
        private int _battleZone;
        private int _battlePoint;
        private int _memberCount;
        private int _battleGroup;
        /// <summary>
        /// state is an int whose values are not interpreted in this class. 0 is both its default
        /// and what a missing tag decodes to.
        /// </summary>
        private int _state;
        private int _win;
        private int _rank;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Tag numbers here are independent of S2CBattleCycleRankInfo. allianceId is tag 1 in this
        /// message but tag 2 there, and win is tag 11 here but tag 6 there, so the two types are
        /// not wire-compatible even where their names match.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long allianceId
        {
            get { return _allianceId; }
            set { _allianceId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceTag
        {
            get { return _allianceTag; }
            set { _allianceTag = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"allianceIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceIcon
        {
            get { return _allianceIcon; }
            set { _allianceIcon = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"alliancePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long alliancePower
        {
            get { return _alliancePower; }
            set { _alliancePower = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"battleZone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleZone
        {
            get { return _battleZone; }
            set { _battleZone = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"battlePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battlePoint
        {
            get { return _battlePoint; }
            set { _battlePoint = value; }
        }
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"memberCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int memberCount
        {
            get { return _memberCount; }
            set { _memberCount = value; }
        }
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"battleGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleGroup
        {
            get { return _battleGroup; }
            set { _battleGroup = value; }
        }
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int win
        {
            get { return _win; }
            set { _win = value; }
        }
        /// <summary>
        /// rank sits at tag 12 here, whereas S2CBattleCycleRankInfo puts rank at tag 1. A rank of 0
        /// is never written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        /// <summary>
        /// Returns the unknown-field store, creating it only when createIfMissing is true. This
        /// store is what keeps tags outside 1 to 12 so they survive serializing again.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
