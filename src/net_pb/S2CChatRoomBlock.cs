/*
 * Describes one entry of S2CChatRoomMember.block for protobuf-net. The backing fields are declared
 * together at the top. roleId, name and avatar are required and always written, while allianceTag
 * and userId are optional and dropped when they equal their defaults. No constructor is declared,
 * so the compiler supplies a public parameterless one, which protobuf-net uses to create
 * instances.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CChatRoomBlock")]
    public class S2CChatRoomBlock : global::ProtoBuf.IExtensible
    {
        private long _roleId;
        /// <summary>
        /// No initializer, so name and avatar stay null until assigned, unlike allianceTag, which
        /// starts empty to match its DefaultValue.
        /// </summary>
        private string _name;
        private string _allianceTag = string.Empty;
        private string _avatar;
        private long _userId;
        /// <summary>
        /// Holds unknown fields captured during deserialization; GetExtensionObject below creates
        /// it on demand.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
      


        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long roleId
        {
            get {
                return _roleId;
            }
            set {
                _roleId = value;
            }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get {
                return _name;
            }
            set {
                _name = value;
            }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceTag
        {
            get {
                return _allianceTag;
            }
            set {
                _allianceTag = value;
            }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string avatar
        {
            get {
                return _avatar;
            }
            set {
                _avatar = value;
            }
        }
        /// <summary>
        /// Optional, so userId 0 is omitted and readers see 0 both for an explicit zero and for an
        /// absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long userId
        {
            get {
                return _userId;
            }
            set {
                _userId = value;
            }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
