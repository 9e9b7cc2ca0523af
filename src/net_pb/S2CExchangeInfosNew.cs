/*
 * Has the same tag 1 list of PBIntKeyValue as S2CExchangeInfos, plus a second such list at tag 2.
 * Both lists are readonly and filled by protobuf-net appending through their getters. An absent
 * tag leaves the matching list empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CExchangeInfosNew")]
    public class S2CExchangeInfosNew : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Tag 1 matches S2CExchangeInfos.infos, so bytes of that message decode into this one with
        /// firstExchangeTimes left empty.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBIntKeyValue> _infos = new global::System.Collections.Generic.List<PBIntKeyValue>();
        [global::ProtoBuf.ProtoMember(1, Name = @"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBIntKeyValue> infos
        {
            get { return _infos; }
        }

        /// <summary>
        /// The two lists are independent. Nothing here pairs their entries or keeps their lengths
        /// equal.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PBIntKeyValue> _firstExchangeTimes = new global::System.Collections.Generic.List<PBIntKeyValue>();
        [global::ProtoBuf.ProtoMember(2, Name = @"firstExchangeTimes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBIntKeyValue> firstExchangeTimes
        {
            get { return _firstExchangeTimes; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
