/*
 * Carries a list of PBSeekResUpdate entries at tag 1. protobuf-net writes each entry as a
 * length-prefixed sub-message and appends decoded entries through the getter, since the property
 * has no setter.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CSeekResInfos")]
    public class S2CSeekResInfos : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// The list is never null and starts empty. Entries keep their wire order, and duplicates
        /// are kept.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBSeekResUpdate> _infos = new global::System.Collections.Generic.List<PBSeekResUpdate>();
        [global::ProtoBuf.ProtoMember(1, Name = @"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBSeekResUpdate> infos
        {
            get { return _infos; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
