/*
 * Pairs a required roleId with a required nested PBChatRecord message for protobuf-net.
 */
using System;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CFriendRecord")]
    public class S2CFriendRecord : global::ProtoBuf.IExtensible
    {
        public S2CFriendRecord() { }


        private long _roleId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        /// <summary>
        /// Required nested message, encoded as length-delimited field 2. Nothing here assigns it,
        /// so a new instance carries no record until one is set.
        /// </summary>
        private PBChatRecord _message;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PBChatRecord message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Buffer for fields this contract does not declare, so they survive a decode and re-encode
        /// round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                     => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
