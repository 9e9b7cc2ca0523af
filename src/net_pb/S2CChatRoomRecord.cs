/*
 * Pairs a required chatRoomId with a repeated list of PBChatMessage entries for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CChatRoomRecord")]
    public class S2CChatRoomRecord : global::ProtoBuf.IExtensible
    {

        public S2CChatRoomRecord() { }

        /// <summary>
        /// Required, so chatRoomId is written even when 0. The varint for 0 is a single byte.
        /// </summary>
        private long _chatRoomId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chatRoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long chatRoomId
        {
            get { return _chatRoomId; }
            set { _chatRoomId = value; }
        }

        /// <summary>
        /// Get-only list filled in place by deserialization. Callers add to it rather than assign a
        /// new list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<net_pb.PBChatMessage> _message = new global::System.Collections.Generic.List<net_pb.PBChatMessage>();
        [global::ProtoBuf.ProtoMember(2, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_pb.PBChatMessage> message
        {
            get { return _message; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
