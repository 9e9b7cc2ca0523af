/*
 * Carries an int battleTimeId together with a list of long member ids. When decoded, members is
 * filled in wire order.
 */
namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBattleGetMembers")]
    public class S2CBattleGetMembers : global::ProtoBuf.IExtensible
    {
        public S2CBattleGetMembers() {}

        /// <summary>
        /// Zero is the default, so a battleTimeId of 0 is never written and an absent tag reads
        /// back as 0.
        /// </summary>
        private int _battleTimeId = default(int);

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"battleTimeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleTimeId
        {
            get { return _battleTimeId; }
            set { _battleTimeId = value; }
        }

        /// <summary>
        /// The list is not marked IsPacked, so each id gets its own key. Three ids cost three key
        /// bytes plus three varints rather than one packed block. Duplicate ids are kept as they
        /// are.
        /// </summary>
        private readonly global::System.Collections.Generic.List<long> _members = new global::System.Collections.Generic.List<long>();

        [global::ProtoBuf.ProtoMember(2, Name = @"members", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<long> members
        {
            get { return _members; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
