/*
 * Describes one chat room for protobuf-net: required id, name, welcomeMessage and owner plus a
 * repeated message list; it is the element type of S2CChatRoom.info. Field numbers, not property
 * names, decide the wire layout. Renaming a property leaves the encoding unchanged, but
 * renumbering breaks compatibility with existing peers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CChatRoomInfo")]
    public class S2CChatRoomInfo : global::ProtoBuf.IExtensible
    {

        public S2CChatRoomInfo() { }

        private long _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Required but uninitialized, so name and welcomeMessage are null on a new instance until
        /// set.
        /// </summary>
        private string _name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _welcomeMessage;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"welcomeMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string welcomeMessage
        {
            get { return _welcomeMessage; }
            set { _welcomeMessage = value; }
        }

        /// <summary>
        /// Repeated PBChatMessage entries, the same element type as S2CChatRoomRecord.message. The
        /// list is never replaced, only filled.
        /// </summary>
        private readonly global::System.Collections.Generic.List<net_pb.PBChatMessage> _message = new global::System.Collections.Generic.List<net_pb.PBChatMessage>();
        [global::ProtoBuf.ProtoMember(4, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_pb.PBChatMessage> message
        {
            get { return _message; }
        }

        /// <summary>
        /// 64-bit varint, so a positive id such as 100000 takes three bytes.
        /// </summary>
        private long _owner;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"owner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
