/*
 * Pairs an S2CPayReward sub-message at tag 1 with an int num at tag 2. S2CPayRewardsNew holds a
 * list of these objects.
 */
using System;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CPayRewardNew")]
    public class S2CPayRewardNew : global::ProtoBuf.IExtensible
    {
        private S2CPayReward _reward;
        private int _num;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// reward defaults to null and is not written while null. A decoded message without tag 1
        /// therefore leaves it null, and callers must check before reading its members.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public S2CPayReward reward
        {
            get { return _reward; }
            set { _reward = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
