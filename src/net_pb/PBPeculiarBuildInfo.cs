/*
 * Defines the protobuf-net message for one power-area building: id, level, training fields read by
 * PowerAreaExperienceTimeUI, search counters, a member list and a list of genius ids. Each scalar
 * is an optional int with default 0, so a field missing on the wire reads back as 0. The two lists
 * have getters only and are filled in place during reading. AdditionNum3 has no ProtoMember
 * attribute, so protobuf-net neither writes nor reads it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

#region PBPeculiarBuildInfo

namespace net_pb
{
    [ProtoBuf.ProtoContract(Name = @"PBPeculiarBuildInfo")]
    [Serializable]
    public class PBPeculiarBuildInfo : IExtensible
    {
        /// <summary>
        /// protobuf-net uses this parameterless constructor to create an instance before setting
        /// its fields.
        /// </summary>
        public PBPeculiarBuildInfo() {}
        
        private int _buildId;
        /// <summary>
        /// Values are identified on the wire by field number, not by name, so each number must stay
        /// unique and match what the other side uses.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"buildId", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buildId
        {
            get { return _buildId; }
            set { _buildId = value; }
        }
        private int _buildLevel;
        [ProtoMember(2, IsRequired = false, Name = @"buildLevel", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buildLevel
        {
            get { return _buildLevel; }
            set { _buildLevel = value; }
        }
        private int _geniusId;
        [ProtoMember(3, IsRequired = false, Name = @"geniusId", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int geniusId
        {
            get { return _geniusId; }
            set { _geniusId = value; }
        }
        private int _upgradeId;
        /// <summary>
        /// PowerAreaExperienceTimeUI matches this against members[i].memberId to find the member in
        /// training.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"upgradeId", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int upgradeId
        {
            get { return _upgradeId; }
            set { _upgradeId = value; }
        }
        private int _upgradeTime;
        /// <summary>
        /// PowerAreaExperienceTimeUI treats this as a start time in seconds and subtracts it from
        /// the server time in milliseconds divided by 1000.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"upgradeTime", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int upgradeTime
        {
            get { return _upgradeTime; }
            set { _upgradeTime = value; }
        }
        private int _surplusTime;
        /// <summary>
        /// surplusTime and upgSpeedUpTime are both added to elapsed time in
        /// PowerAreaExperienceTimeUI, so larger values shorten the countdown shown.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"surplusTime", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int surplusTime
        {
            get { return _surplusTime; }
            set { _surplusTime = value; }
        }
        private int _upgSpeedUpTime;
        [ProtoMember(7, IsRequired = false, Name = @"upgSpeedUpTime", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int upgSpeedUpTime
        {
            get { return _upgSpeedUpTime; }
            set { _upgSpeedUpTime = value; }
        }
        private int _findRefreshTime;
        [ProtoMember(8, IsRequired = false, Name = @"findRefreshTime", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int findRefreshTime
        {
            get { return _findRefreshTime; }
            set { _findRefreshTime = value; }
        }
        private int _findDayFree;
        [ProtoMember(9, IsRequired = false, Name = @"findDayFree", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int findDayFree
        {
            get { return _findDayFree; }
            set { _findDayFree = value; }
        }
        private int _findMustCount;
        [ProtoMember(10, IsRequired = false, Name = @"findMustCount", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int findMustCount
        {
            get { return _findMustCount; }
            set { _findMustCount = value; }
        }
        private int _findDayTotal;
        [ProtoMember(11, IsRequired = false, Name = @"findDayTotal", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int findDayTotal
        {
            get { return _findDayTotal; }
            set { _findDayTotal = value; }
        }
        private int _findGeniusId;
        [ProtoMember(12, IsRequired = false, Name = @"findGeniusId", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int findGeniusId
        {
            get { return _findGeniusId; }
            set { _findGeniusId = value; }
        }
        private int _findGeniusLine;
        [ProtoMember(13, IsRequired = false, Name = @"findGeniusLine", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int findGeniusLine
        {
            get { return _findGeniusLine; }
            set { _findGeniusLine = value; }
        }
        /// <summary>
        /// Read-only list that protobuf-net adds decoded entries to; merging into an existing
        /// instance appends to the list instead of replacing it.
        /// </summary>
        private readonly List<PBPeculiarMemberInfo> _members = new List<PBPeculiarMemberInfo>();
        [ProtoMember(14, Name = @"members", DataFormat = DataFormat.Default)]
        public List<PBPeculiarMemberInfo> members
        {
            get
            {
                return _members;
            }
        }

        private int _findFree;
        [ProtoMember(15, IsRequired = false, Name = @"findFree", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int findFree
        {
            get { return _findFree; }
            set { _findFree = value; }
        }
        private int _findDayCost;
        [ProtoMember(16, IsRequired = false, Name = @"findDayCost", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int findDayCost
        {
            get { return _findDayCost; }
            set { _findDayCost = value; }
        }
        private int _buildState;
        [ProtoMember(17, IsRequired = false, Name = @"buildState", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buildState
        {
            get { return _buildState; }
            set { _buildState = value; }
        }
        private readonly List<int> _geniusIds = new List<int>();
        /// <summary>
        /// Not marked as packed, so each id is written as its own varint field entry with field
        /// number 18.
        /// </summary>
        [ProtoMember(18, Name = @"geniusIds", DataFormat = DataFormat.TwosComplement)]
        public List<int> geniusIds
        {
            get { return _geniusIds; }
        }


        /// <summary>
        /// A plain field outside the wire format; PowerAreaBuildingUI adds it to the baseline shown
        /// for the third boost.
        /// </summary>
        public int AdditionNum3 = 0;

        private IExtension extensionObject;
        /// <summary>
        /// protobuf-net keeps fields not declared in this class in extensionObject, so writing the
        /// object out again keeps them.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

#endregion
