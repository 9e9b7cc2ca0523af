/*
 * Wraps a repeated list of PBCount entries as field 1 for protobuf-net. The only other member is
 * the unknown-field hook.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CDayCount")]
    public class S2CDayCount : global::ProtoBuf.IExtensible
    {

        public S2CDayCount() {}

        /// <summary>
        /// Decoded entries keep their wire order in this list. An empty list produces an empty
        /// message body.
        /// </summary>
        private readonly global::System.Collections.Generic.List<net_pb.PBCount> _day_count = new global::System.Collections.Generic.List<net_pb.PBCount>();
        [global::ProtoBuf.ProtoMember(1, Name=@"day_count", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_pb.PBCount> day_count
        {
            get { return _day_count; }
        }
      
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
