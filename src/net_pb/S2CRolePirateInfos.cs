/*
 * Carries a list of PBRolePirateInfo entries at tag 1. Each entry is written as its own
 * length-prefixed sub-message and appended to the readonly list on decode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CRolePirateInfos")]
    public class S2CRolePirateInfos : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// The list is never null and starts empty, so an absent tag 1 yields zero entries rather
        /// than a null reference.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBRolePirateInfo> _infos = new global::System.Collections.Generic.List<PBRolePirateInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBRolePirateInfo> infos
        {
            get { return _infos; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
