/*
 * Carries a list of S2CPayRewardNew entries at tag 1 and a list of ints at tag 2. protobuf-net
 * appends decoded items to both readonly lists through their getters.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CPayRewardsNew")]
    public class S2CPayRewardsNew : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Entries keep their wire order, and duplicates are kept.
        /// </summary>
        private readonly global::System.Collections.Generic.List<S2CPayRewardNew> _payReward = new global::System.Collections.Generic.List<S2CPayRewardNew>();
        [global::ProtoBuf.ProtoMember(1, Name = @"payReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CPayRewardNew> payReward
        {
            get { return _payReward; }
        }

        private readonly global::System.Collections.Generic.List<int> _exceptCondType = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// The member is not marked packed, so each int is a varint with its own tag 2 header. An
        /// absent tag leaves the list empty rather than null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"exceptCondType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> exceptCondType
        {
            get { return _exceptCondType; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
