/*
 * Describes one building as a message of eight optional fields. It holds ids (tags 1 to 3),
 * occupation timings (tags 4, 7, 8), an occupied flag (tag 6) and a nested PBPoint (tag 5).
 * Scalars default to 0 and are omitted when equal to it, while point stays null unless tag 5
 * arrives. Instances are listed in S2CBattleBermudaWarInfos.buildings.
 */
namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBermudaBuilding")]
    public class S2CBermudaBuilding : global::ProtoBuf.IExtensible
    {
        public S2CBermudaBuilding() {}

        /// <summary>
        /// buildingId is an int while roleId and allianceId are longs, so ids above int range fit
        /// only in the latter two.
        /// </summary>
        private int _buildingId = default(int);

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"buildingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buildingId
        {
            get { return _buildingId; }
            set { _buildingId = value; }
        }

        /// <summary>
        /// roleId and allianceId both default to 0, so a building with neither set reads back with
        /// 0 in both.
        /// </summary>
        private long _roleId = default(long);

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        private long _allianceId = default(long);

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long allianceId
        {
            get { return _allianceId; }
            set { _allianceId = value; }
        }

        /// <summary>
        /// occupyTotalTime is a separate field from occupyCurTime and occupyTargetTime. The class
        /// computes nothing from any of the three.
        /// </summary>
        private int _occupyTotalTime = default(int);

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"occupyTotalTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int occupyTotalTime
        {
            get { return _occupyTotalTime; }
            set { _occupyTotalTime = value; }
        }

        /// <summary>
        /// This nested message is null by default and stays null when tag 5 is absent. Callers must
        /// check it before reading coordinates.
        /// </summary>
        private PBPoint _point = null;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }

        /// <summary>
        /// isOccupyed is an int flag, not a bool. Its default of 0 is not written.
        /// </summary>
        private int _isOccupyed = default(int);

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"isOccupyed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isOccupyed
        {
            get { return _isOccupyed; }
            set { _isOccupyed = value; }
        }

        /// <summary>
        /// occupyCurTime and occupyTargetTime travel as independent ints. Any progress ratio is
        /// derived by callers, and a target of 0, the default, would divide by zero in integer
        /// arithmetic.
        /// </summary>
        private int _occupyCurTime = default(int);

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"occupyCurTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int occupyCurTime
        {
            get { return _occupyCurTime; }
            set { _occupyCurTime = value; }
        }

        private int _occupyTargetTime = default(int);

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"occupyTargetTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int occupyTargetTime
        {
            get { return _occupyTargetTime; }
            set { _occupyTargetTime = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The lazily created extension store keeps unrecognized tags, so they round-trip
        /// unchanged.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
