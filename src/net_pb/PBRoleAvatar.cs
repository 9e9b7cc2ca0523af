/*
 * Protobuf-net contract PBRoleAvatar that pairs a 64-bit roleId at tag 1 with two optional strings
 * at tags 2 and 3. The ProtoBuf and System namespaces are imported inside the namespace block with
 * global::, so a like-named namespace under net_pb cannot take their place.
 */
using System;
namespace net_pb
{
    using global::ProtoBuf;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PBRoleAvatar")]
    public class PBRoleAvatar : global::ProtoBuf.IExtensible
    {

        private long _roleId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(long))]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private string _avatar = string.Empty;
        /// <summary>
        /// Both string fields start empty, matching DefaultValue(""). Empty strings are therefore
        /// not written, and an absent field reads as empty rather than null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }
        private string _avatarCustom = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string avatarCustom
        {
            get { return _avatarCustom; }
            set { _avatarCustom = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
