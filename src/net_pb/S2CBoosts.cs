/*
 * Pairs an optional integer type with a repeated list of PBBoostsCount entries for protobuf-net.
 * Instances are also the elements of S2CBoostses.boostses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CBoosts")]
    public class S2CBoosts : global::ProtoBuf.IExtensible
    {

        public S2CBoosts() {}

        /// <summary>
        /// The default 0 is never sent, so a receiver cannot tell type 0 from a missing type.
        /// </summary>
        private int _type = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Has no setter, so the list instance lives as long as the message and deserialization
        /// appends decoded entries to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<net_pb.PBBoostsCount> _boosts_count = new global::System.Collections.Generic.List<net_pb.PBBoostsCount>();
        [global::ProtoBuf.ProtoMember(2, Name=@"boosts_count", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_pb.PBBoostsCount> boosts_count
        {
            get { return _boosts_count; }
        }
      
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
