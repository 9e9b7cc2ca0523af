/*
 * Carries a list of PBAllianceComment entries for protobuf-net as repeated field 1. Beyond the
 * contract attributes, the class has only the extension hook that keeps unknown fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAllianceCommentList")]
    public class S2CAllianceCommentList : global::ProtoBuf.IExtensible
    {

        public S2CAllianceCommentList() {}

        /// <summary>
        /// Read-only reference, so deserialization and callers fill this one list. An empty list
        /// puts nothing on the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<net_pb.PBAllianceComment> _comments = new global::System.Collections.Generic.List<net_pb.PBAllianceComment>();
        [global::ProtoBuf.ProtoMember(1, Name=@"comments", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_pb.PBAllianceComment> comments
        {
            get { return _comments; }
        }
      
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
