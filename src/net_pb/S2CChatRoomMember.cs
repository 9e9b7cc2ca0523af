/*
 * Bundles two repeated lists for protobuf-net: PBChatMember entries in field 1 and
 * S2CChatRoomBlock entries in field 2. The lists are independent, and when either is empty nothing
 * is written for it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CChatRoomMember")]
    public class S2CChatRoomMember : global::ProtoBuf.IExtensible
    {

        public S2CChatRoomMember() {}

        private readonly global::System.Collections.Generic.List<net_pb.PBChatMember> _member = new global::System.Collections.Generic.List<net_pb.PBChatMember>();
        [global::ProtoBuf.ProtoMember(1, Name=@"member", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_pb.PBChatMember> member
        {
            get { return _member; }
        }

        /// <summary>
        /// Each S2CChatRoomBlock entry is encoded as a nested message carrying its own required
        /// roleId, name and avatar.
        /// </summary>
        private readonly global::System.Collections.Generic.List<net_pb.S2CChatRoomBlock> _block = new global::System.Collections.Generic.List<net_pb.S2CChatRoomBlock>();
        [global::ProtoBuf.ProtoMember(2, Name=@"block", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_pb.S2CChatRoomBlock> block
        {
            get { return _block; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
