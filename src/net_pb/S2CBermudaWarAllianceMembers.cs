/*
 * Bundles member data for one battle in a single message. It holds a list of ids under tag 1, a
 * list of S2CBermudaWarAllianceMember entries under tag 2, and two ints. The two lists are
 * independent, so an id may appear in one, both or neither. Readers match them up by memberId.
 */
namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBermudaWarAllianceMembers")]
    public class S2CBermudaWarAllianceMembers : global::ProtoBuf.IExtensible
    {
        public S2CBermudaWarAllianceMembers() {}
        

        /// <summary>
        /// This unpacked list of longs gives each id its own key and varint. The list is never null
        /// and is empty when no tag 1 entries arrive.
        /// </summary>
        private readonly global::System.Collections.Generic.List<long> _inWarMembers = new global::System.Collections.Generic.List<long>();

        [global::ProtoBuf.ProtoMember(1, Name = @"inWarMembers", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<long> inWarMembers
        {
            get { return _inWarMembers; }
        }
  
        /// <summary>
        /// Each entry is a nested message. Duplicates and ordering are kept exactly as received.
        /// </summary>
        private readonly global::System.Collections.Generic.List<S2CBermudaWarAllianceMember> _memberReminds = new global::System.Collections.Generic.List<S2CBermudaWarAllianceMember>();

        [global::ProtoBuf.ProtoMember(2, Name = @"memberReminds", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CBermudaWarAllianceMember> memberReminds
        {
            get { return _memberReminds; }
        }

        /// <summary>
        /// battleTimeId uses the same tag-default rule as the other ints: 0 is not written and
        /// reads back as 0.
        /// </summary>
        private int _battleTimeId = default(int);

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"battleTimeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleTimeId
        {
            get { return _battleTimeId; }
            set { _battleTimeId = value; }
        }

        /// <summary>
        /// ownerExitCount is a plain int count with no bound enforced here, and negative values are
        /// carried as ten-byte varints.
        /// </summary>
        private int _ownerExitCount = default(int);

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"ownerExitCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ownerExitCount
        {
            get { return _ownerExitCount; }
            set { _ownerExitCount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Unknown fields are stored lazily in extensionObject so they survive a later write.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
