/*
 * Carries an ordered list of S2CBattleCycleRankInfo entries as repeated field 1 of a protobuf
 * message. protobuf-net writes each entry as its own length-prefixed sub-message and, when
 * decoding, fills the list through the getter.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBattleCycleRank")]
    public class S2CBattleCycleRank : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// The list is readonly and never null, so decoding appends to it. A message with no
        /// entries leaves it empty rather than null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<S2CBattleCycleRankInfo> _rank = new global::System.Collections.Generic.List<S2CBattleCycleRankInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CBattleCycleRankInfo> rank
        {
            get { return _rank; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
