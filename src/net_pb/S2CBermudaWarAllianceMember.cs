/*
 * Pairs one member id with an int flag as a two-field message. Both fields default to 0 and are
 * left off the wire when 0. Lists of these messages appear in
 * S2CBermudaWarAllianceMembers.memberReminds.
 */
namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBermudaWarAllianceMember")]
    public class S2CBermudaWarAllianceMember : global::ProtoBuf.IExtensible
    {
        public S2CBermudaWarAllianceMember() {}

        /// <summary>
        /// memberId is a long written as a varint. A member id of 0 is indistinguishable from an
        /// absent tag 1.
        /// </summary>
        private long _memberId = default(long);

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"memberId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long memberId
        {
            get { return _memberId; }
            set { _memberId = value; }
        }

        /// <summary>
        /// isRemind is an int rather than a bool, and 0 is its default. Any nonzero value is
        /// carried through unchanged, since the class does not restrict it to 0 or 1.
        /// </summary>
        private int _isRemind = default(int);

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"isRemind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isRemind
        {
            get { return _isRemind; }
            set { _isRemind = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
