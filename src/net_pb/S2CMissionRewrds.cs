/*
 * Declares a protobuf-net message with a required integer, a required nested PBRewardList
 * sub-message and an optional integer that stays off the wire while it is 0. Tags outside 1 to 3
 * read from the wire are kept in the extension object.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using System.ComponentModel;

namespace net_pb
{
    [Serializable, ProtoContract(Name = @"S2CMissionRewrds")]
    public class S2CMissionRewrds : IExtensible
    {
        private int _type;
        
        /// <summary>
        /// Starts null and is populated only by assignment or by reading tag 2, whose key is 0x12.
        /// </summary>
        private PBRewardList _rewards;
        
        private int _power;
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
        [ProtoMember(2, IsRequired = true, Name = @"rewards", DataFormat = DataFormat.Default)]
        public PBRewardList rewards
        {
            get
            {
                return _rewards;
            }
            set
            {
                _rewards = value;
            }
        }
        /// <summary>
        /// A power of 0 is omitted, so a reader cannot distinguish 0 from an absent tag; both read
        /// back as 0.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"power", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int power
        {
            get
            {
                return _power;
            }
            set
            {
                _power = value;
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
