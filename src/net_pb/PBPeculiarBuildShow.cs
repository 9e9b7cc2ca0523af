/*
 * Protobuf-net contract PBPeculiarBuildShow with three optional integers at tags 1 to 3, a
 * repeated PBPeculiarMemberInfo list at tag 4 and a repeated integer list at tag 5. Both lists are
 * readonly and created with the object, so they are never null, and the serializer adds decoded
 * elements to them instead of assigning new lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PBPeculiarBuildShow")]
    public class PBPeculiarBuildShow : global::ProtoBuf.IExtensible
    {
        private int _buildId;
        private int _buildLevel;
        private int _geniusId;
        private readonly List<PBPeculiarMemberInfo> _members = new List<PBPeculiarMemberInfo>();
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int buildId
        {
            get { return _buildId; }
            set { _buildId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"buildLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int buildLevel
        {
            get { return _buildLevel; }
            set { _buildLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"geniusId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int geniusId
        {
            get { return _geniusId; }
            set { _geniusId = value; }
        }
        /// <summary>
        /// Each element is written as its own length-prefixed sub-message under tag 4, in list
        /// order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"members", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<PBPeculiarMemberInfo> members
        {
            get { return _members; }
        }

        /// <summary>
        /// Declared after the members list and uses tag 5. Where a field sits in the class does not
        /// affect encoding.
        /// </summary>
        private readonly List<int> _geniusIds = new List<int>();
        [global::ProtoBuf.ProtoMember(5, Name = @"geniusIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> geniusIds
        {
            get { return _geniusIds; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    }
}
