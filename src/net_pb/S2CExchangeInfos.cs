/*
 * Wraps a repeated list of PBIntKeyValue entries at tag 1. protobuf-net writes each entry as a
 * length-prefixed sub-message and appends decoded entries to the readonly list through its getter.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CExchangeInfos")]
    public class S2CExchangeInfos : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// The list starts empty and is never reassigned, so callers can add entries without a null
        /// check.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBIntKeyValue> _infos = new global::System.Collections.Generic.List<PBIntKeyValue>();
        [global::ProtoBuf.ProtoMember(1, Name = @"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBIntKeyValue> infos
        {
            get { return _infos; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
