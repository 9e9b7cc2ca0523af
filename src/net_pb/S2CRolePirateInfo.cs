/*
 * Wraps a single PBRolePirateInfo sub-message at tag 1. S2CRolePirateInfos carries a list of the
 * same type.
 */
using System;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CRolePirateInfo")]
    public class S2CRolePirateInfo : global::ProtoBuf.IExtensible
    {
        private PBRolePirateInfo _info;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// info defaults to null and is skipped while null, so a decoded message without tag 1
        /// leaves info null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PBRolePirateInfo info
        {
            get { return _info; }
            set { _info = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
