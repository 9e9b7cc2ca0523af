/*
 * Declares a message with no fields of its own, so with no extension data it encodes to zero
 * bytes; any fields a sender includes are kept in extensionObject through GetExtensionObject.
 */
using System;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBattleTopSetMembers")]
    public class S2CBattleTopSetMembers : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
		
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
