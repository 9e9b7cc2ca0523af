/*
 * Carries three optional ints at tags 1 to 3: memberId, state and buildId. Each 0 value is omitted
 * on write, and each absent tag reads back as 0.
 */
using System;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CPeculiarGeniusAuthenticate")]
    public class S2CPeculiarGeniusAuthenticate : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// memberId is a 32-bit int, so it holds values only up to int.MaxValue. state is not
        /// interpreted here, and 0 is its default.
        /// </summary>
        private int _memberId;
        private int _state;
        private int _buildId;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"memberId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int memberId
        {
            get { return _memberId; }
            set { _memberId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// buildId uses tag 3 here but tag 1 in S2CPeculiarBuildUnlock, so the two messages are not
        /// interchangeable on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buildId
        {
            get { return _buildId; }
            set { _buildId = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
