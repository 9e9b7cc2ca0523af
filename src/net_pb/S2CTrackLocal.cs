/*
 * Protobuf-net message where only target is required. The other seven fields are optional, and
 * each starts at the value named in its DefaultValue attribute. A member equal to that default is
 * not written, and a reader that finds it missing keeps the same initializer, so unset and default
 * look alike to both sides. All backing fields, including the extension buffer, are declared
 * together at the top.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CTrackLocal")]
    public class S2CTrackLocal : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// No initializer, so target is 0 on a new instance. As the only required field, it is
        /// written even then.
        /// </summary>
        private int _target;
        /// <summary>
        /// These explicit default(long) initializers match the DefaultValue attributes below. If
        /// one changes without the other, an unset value gets serialized.
        /// </summary>
        private long _track_role_id = default(long);
        private long _track_user_id = default(long);
        private string _name = string.Empty;
        private string _allianceName = string.Empty;
        private int _countryId = default(int);
        /// <summary>
        /// Optional PBPoint, left off the wire while it equals default(PBPoint), the value it
        /// starts with.
        /// </summary>
        private PBPoint _point = default(PBPoint);
        private global::ProtoBuf.IExtension extensionObject;
        private string _allianceTag = string.Empty;


        /// <summary>
        /// Field 1 is a varint, so target 2 encodes as one byte and a negative target takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"target", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int target
        {
            get { return _target; }
            set { _target = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"track_role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long track_role_id
        {
            get { return _track_role_id; }
            set { _track_role_id = value; }
        }

        /// <summary>
        /// Optional 64-bit id in field 3. 0 is both the starting value and the skipped default, so
        /// readers cannot tell it from an absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"track_user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long track_user_id
        {
            get { return _track_user_id; }
            set { _track_user_id = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"countryId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int countryId
        {
            get { return _countryId; }
            set { _countryId = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(PBPoint))]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceTag
        {
            get { return _allianceTag; }
            set { _allianceTag = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
