/*
 * Declares a protobuf-net message that pairs a required integer type with a repeated list of
 * S2CDailyMissionInfo sub-messages. Each entry has three required integers, three optional
 * integers that stay off the wire at 0, and a repeated list of PBReward sub-messages. Lists are
 * pre-allocated and getter-only so decoding appends into them, and unknown tags are kept in each
 * object's extension slot.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using System.ComponentModel;

namespace net_pb
{
    [Serializable, ProtoContract(Name = @"S2CRefreshMission")]
    public class S2CRefreshMission : IExtensible
    {
        private int _type;
        
        /// <summary>
        /// Never null. An empty list encodes to nothing, so a message holding only type = 2 is just
        /// the two bytes 0x08 0x02.
        /// </summary>
        private readonly List<S2CDailyMissionInfo> _info = new List<S2CDailyMissionInfo>();
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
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
        [ProtoMember(2, Name = @"info", DataFormat = DataFormat.Default)]
        public List<S2CDailyMissionInfo> info
        {
            get
            {
                return _info;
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
    
    [Serializable, ProtoContract(Name = @"S2CDailyMissionInfo")]
    public class S2CDailyMissionInfo : IExtensible
    {
        private int _id;
        
        private int _state;
        
        private int _type;
        
        private int _quality;
        
        private int _time;
        
        private readonly List<PBReward> _rewards = new List<PBReward>();
        
        private int _nameId;
        /// <summary>
        /// id, state and type are required and always written. An entry with id 7, state 0 and type
        /// 1 begins 0x08 0x07 0x10 0x00 0x18 0x01.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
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
        [ProtoMember(2, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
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
        [ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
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
        [ProtoMember(4, IsRequired = false, Name = @"quality", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int quality
        {
            get
            {
                return _quality;
            }
            set
            {
                _quality = value;
            }
        }
        /// <summary>
        /// Optional: a time of 0 is not sent, so a reader sees 0 both for an explicit zero and for
        /// a missing tag 5.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = @"time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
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
        /// <summary>
        /// Each PBReward goes out as its own tag-6 length-delimited record with key 0x32 (6
        /// &lt;&lt; 3 | 2 = 50), in list order.
        /// </summary>
        [ProtoMember(6, Name = @"rewards", DataFormat = DataFormat.Default)]
        public List<PBReward> rewards
        {
            get
            {
                return _rewards;
            }
        }
        /// <summary>
        /// Tag 7 (key 0x38) is the highest in the entry, so when nonzero it is written after the
        /// rewards records.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = @"nameId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int nameId
        {
            get
            {
                return _nameId;
            }
            set
            {
                _nameId = value;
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
