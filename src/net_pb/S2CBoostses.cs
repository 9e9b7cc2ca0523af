/*
 * Wraps any number of S2CBoosts messages as repeated field 1, so several typed boost lists travel
 * in one protobuf-net payload.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CBoostses")]
    public class S2CBoostses : global::ProtoBuf.IExtensible
    {

        public S2CBoostses() {}

        /// <summary>
        /// Each element is written as its own length-delimited field 1 entry. An empty list sends
        /// no bytes for this member.
        /// </summary>
        private readonly global::System.Collections.Generic.List<net_pb.S2CBoosts> _boostses = new global::System.Collections.Generic.List<net_pb.S2CBoosts>();
        [global::ProtoBuf.ProtoMember(1, Name=@"boostses", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_pb.S2CBoosts> boostses
        {
            get { return _boostses; }
        }
      
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
