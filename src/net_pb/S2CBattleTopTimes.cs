/*
 * Top-level message that wraps a list of S2CBattleTopTime objects at tag 1. Each of those holds
 * its own alliance list, so one decode builds a three-level tree: S2CBattleTopTimes, then
 * S2CBattleTopTime, then S2CBattleTopAlliance.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBattleTopTimes")]
    public class S2CBattleTopTimes : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// The list is readonly and filled by appending during decode, with order following the
        /// wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<S2CBattleTopTime> _battleTopTimes = new global::System.Collections.Generic.List<S2CBattleTopTime>();
        [global::ProtoBuf.ProtoMember(1, Name = @"battleTopTimes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CBattleTopTime> battleTopTimes
        {
            get { return _battleTopTimes; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
