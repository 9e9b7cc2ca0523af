/*
 * Wraps a history of chat messages as one protobuf-net message. Each PBChatMessage in the readonly
 * list is written as a length-delimited sub-message under tag 1, in list order.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
	[global::System.Serializable]
    [ProtoContract(Name = "PBChatRecord")]
    public class PBChatRecord : IExtensible
    {
        private readonly List<PBChatMessage> _message = new List<PBChatMessage>();
        [ProtoMember(1, Name="message", DataFormat=DataFormat.Default)]
        public List<PBChatMessage> message { get { return _message; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
