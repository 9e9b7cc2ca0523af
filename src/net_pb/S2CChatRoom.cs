/*
 * Holds a repeated list of S2CChatRoomInfo messages for protobuf-net transport.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CChatRoom")]
    public class S2CChatRoom : global::ProtoBuf.IExtensible
    {

        public S2CChatRoom() {}

        /// <summary>
        /// Read-only list. Deserializing into an existing instance merges, so entries are appended
        /// after any already present rather than replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<net_pb.S2CChatRoomInfo> _info = new global::System.Collections.Generic.List<net_pb.S2CChatRoomInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_pb.S2CChatRoomInfo> info
        {
            get { return _info; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
