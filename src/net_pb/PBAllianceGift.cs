/*
 * Holds one alliance gift entry as a protobuf-net message: eleven fields keyed by tag numbers 1 to
 * 11, plus an extension store for tags it does not declare. Each property wraps a private field,
 * and protobuf-net reads and writes through the properties. It matches fields by tag number, not
 * by the Name strings, so a peer built from the same schema can decode the bytes. Only index is
 * required; every other scalar is left off the wire while it equals its declared default of 0.
 */
using System.Collections.Generic;
using ProtoBuf;
namespace net_pb
{
	[global::System.Serializable]
    [ProtoContract(Name = "PBAllianceGift")]
    public class PBAllianceGift : IExtensible
    {
        /// <summary>
        /// Tag 1 is marked required, so protobuf-net writes it even when it is 0, unlike the
        /// optional ints below.
        /// </summary>
        private int _index;
        [ProtoMember(1, IsRequired = true, Name = "index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        /// <summary>
        /// TwosComplement encodes the int as a plain varint: small non-negative values take one or
        /// two bytes, but any negative value such as -1 takes ten bytes.
        /// </summary>
        private int _type;
        [ProtoMember(2, IsRequired = false, Name = "type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private int _state;
        [ProtoMember(3, IsRequired = false, Name = "state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        private int _expire_time;
        [ProtoMember(4, IsRequired = false, Name = "expire_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int expire_time
        {
            get { return _expire_time; }
            set { _expire_time = value; }
        }
        private int _got_item_id;
        [ProtoMember(5, IsRequired = false, Name = "got_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int got_item_id
        {
            get { return _got_item_id; }
            set { _got_item_id = value; }
        }
        private int _level;
        [ProtoMember(6, IsRequired = false, Name = "level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _num;
        [ProtoMember(7, IsRequired = false, Name = "num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }
        private int _source;
        [ProtoMember(8, IsRequired = false, Name = "source", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int source
        {
            get { return _source; }
            set { _source = value; }
        }
        /// <summary>
        /// Repeated string field. The list is readonly and created up front, so deserialization
        /// appends into it and callers add or clear rather than assign. An empty list puts nothing
        /// on the wire, and each element goes out under its own tag 9.
        /// </summary>
        private readonly List<string> _source_args = new List<string>();
        [ProtoMember(9, Name = "source_args", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> source_args { get { return _source_args; } }

        private int _limit;
        [ProtoMember(10, IsRequired = false, Name = "limit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int limit
        {
            get { return _limit; }
            set { _limit = value; }
        }
        private int _order;
        [ProtoMember(11, IsRequired = false, Name = "order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int order
        {
            get { return _order; }
            set { _order = value; }
        }
        /// <summary>
        /// Backing store for tags the contract does not declare. The explicit interface method lets
        /// protobuf-net create it lazily when createIfMissing is true, so unknown fields read from
        /// a peer survive a re-serialize.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
