/*
 * Describes one alliance row in a protobuf message as eight optional scalar fields, tags 1 to 8,
 * which protobuf-net reads and writes through the public properties. Each field's DefaultValue is
 * its type's zero, so a value equal to that default is left off the wire, and a missing field
 * decodes to the field initializer. For example, a rank of 0 is not sent and reads back as 0.
 * Fields with tags this class does not declare are kept in extensionObject so they survive a round
 * trip.
 */
using System;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBattleCycleRankInfo")]
    public class S2CBattleCycleRankInfo : global::ProtoBuf.IExtensible
    {
        private int _rank;
        private long _allianceId;
        /// <summary>
        /// Strings start empty rather than null, so a decoded message lacking tags 3 to 5 yields
        /// empty strings. Assigning null means the field is not written.
        /// </summary>
        private string _allianceName = string.Empty;
        private string _allianceTag = string.Empty;
        private string _allianceIcon = string.Empty;
        private int _win;
        private double _point;
        private long _power;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Tag numbers are the wire contract with the peer, and renumbering or reusing one breaks
        /// decoding of existing messages. TwosComplement writes a plain varint, so a negative rank
        /// such as -1 takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long allianceId
        {
            get { return _allianceId; }
            set { _allianceId = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceTag
        {
            get { return _allianceTag; }
            set { _allianceTag = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"allianceIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceIcon
        {
            get { return _allianceIcon; }
            set { _allianceIcon = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int win
        {
            get { return _win; }
            set { _win = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(double))]
        public double point
        {
            get { return _point; }
            set { _point = value; }
        }
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long power
        {
            get { return _power; }
            set { _power = value; }
        }
        /// <summary>
        /// Gives protobuf-net a slot for fields with undeclared tags. The store is created only
        /// when createIfMissing is true, so reading a message with no unknown fields leaves it
        /// null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
