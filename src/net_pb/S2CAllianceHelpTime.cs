/*
 * Protobuf-net message with one required 64-bit id and five optional fields numbered 2 to 6. The
 * required role_id is always written. Each optional member is skipped on serialization while it
 * equals its DefaultValue, and a reader that finds it missing keeps the field initializer, so both
 * sides see the same default. Fields with undeclared numbers are kept through the extension
 * object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CAllianceHelpTime")]
    public class S2CAllianceHelpTime : global::ProtoBuf.IExtensible
    {

        public S2CAllianceHelpTime() { }

        /// <summary>
        /// No initializer, so a new instance holds 0. Being required, it is still sent: role_id 0
        /// costs one tag byte plus one value byte.
        /// </summary>
        private long _role_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }

        private int _queue_type = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"queue_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int queue_type
        {
            get { return _queue_type; }
            set { _queue_type = value; }
        }

        private int _index = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        private long _user_id = default(long);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }

        /// <summary>
        /// TwosComplement is a plain varint, so opt_type 1 takes one byte while a negative value
        /// such as -1 takes ten bytes on the wire.
        /// </summary>
        private int _opt_type = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"opt_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int opt_type
        {
            get { return _opt_type; }
            set { _opt_type = value; }
        }

        /// <summary>
        /// Starts as string.Empty to match DefaultValue(""), so an unset or empty helperName is
        /// left out of the message entirely.
        /// </summary>
        private string _helperName = string.Empty;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"helperName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string helperName
        {
            get { return _helperName; }
            set { _helperName = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
