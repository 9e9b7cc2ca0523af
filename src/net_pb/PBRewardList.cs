/*
 * Wraps a list of PBReward messages as one protobuf-net message under tag 1. The list is readonly,
 * so decoding appends to it, and an empty list writes no bytes.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb

{
	[global::System.Serializable]
    [ProtoContract(Name = "PBRewardList")]
    public class PBRewardList : IExtensible
    {
        private readonly List<PBReward> _reward = new List<PBReward>();
        [ProtoMember(1, Name = "reward", DataFormat = DataFormat.Default)]
        public List<PBReward> reward { get { return _reward; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
