/*
 * Wraps a repeated list of PBPlayerInfo entries as field 1 for protobuf-net transport, with no
 * scalar members.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CPlayerInfoList")]
    public class S2CPlayerInfoList : global::ProtoBuf.IExtensible
    {

        public S2CPlayerInfoList() {}

        /// <summary>
        /// Get-only list, so readers and callers fill this same instance. Each element is a
        /// separate length-delimited field 1 entry, so an empty list sends nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<net_pb.PBPlayerInfo> _players = new global::System.Collections.Generic.List<net_pb.PBPlayerInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"players", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_pb.PBPlayerInfo> players
        {
            get { return _players; }
        }
      
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
