/*
 * Reports a build entry with an int buildId, an int buildState and a bool meetNeed at tags 1 to 3.
 * protobuf-net omits each value equal to its default, so ids and states of 0 and a false meetNeed
 * are not sent and read back as those defaults.
 */
using System;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CPeculiarBuildUnlock")]
    public class S2CPeculiarBuildUnlock : global::ProtoBuf.IExtensible
    {
        private int _buildId;
        private int _buildState;
        private bool _meetNeed;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buildId
        {
            get { return _buildId; }
            set { _buildId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"buildState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buildState
        {
            get { return _buildState; }
            set { _buildState = value; }
        }
        /// <summary>
        /// A bool is written as a varint of 0 or 1. Because false equals the DefaultValue it is
        /// skipped, so a reader cannot tell false from absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"meetNeed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool meetNeed
        {
            get { return _meetNeed; }
            set { _meetNeed = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
