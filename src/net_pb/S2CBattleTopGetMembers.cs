/*
 * Pairs an int battleTimeId with a list of long values in a protobuf message. The list property
 * has no setter, so protobuf-net decodes it by appending through the getter.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBattleTopGetMembers")]
    public class S2CBattleTopGetMembers : global::ProtoBuf.IExtensible
    {
        private int _battleTimeId;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// The list is readonly and non-null, so an absent tag 2 yields an empty list. Duplicate
        /// values are kept as sent.
        /// </summary>
        private readonly global::System.Collections.Generic.List<long> _members = new global::System.Collections.Generic.List<long>();
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"battleTimeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleTimeId
        {
            get { return _battleTimeId; }
            set { _battleTimeId = value; }
        }
        /// <summary>
        /// The member is not marked packed, so each long is written with its own tag 2 header and a
        /// varint body. A value of -1 costs ten bytes plus the header.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"members", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<long> members
        {
            get { return _members; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
