/*
 * Protobuf-net message holding a required name, level and exp, an optional avatar, repeated
 * PBIntKeyValue and PBItem lists, and an optional PBInts value. Required members are always
 * written. Optional ones are skipped while equal to their DefaultValue, and readers fall back to
 * the field initializers. The lists have no setter and are filled in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CHeroInfo")]
    public class S2CHeroInfo : global::ProtoBuf.IExtensible
    {

        public S2CHeroInfo() {}

        private string _name;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// 64-bit counter encoded as a varint: values up to 127 take one byte, and exp 1000 takes
        /// two.
        /// </summary>
        private long _exp;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        /// <summary>
        /// Starts empty to agree with DefaultValue(""), so an empty avatar is not serialized and
        /// decodes back to empty.
        /// </summary>
        private string _avatar = string.Empty;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }

        /// <summary>
        /// Repeated PBIntKeyValue entries in field 5, encoded separately from equipItem in field 6.
        /// Duplicate entries are kept as sent.
        /// </summary>
        private readonly global::System.Collections.Generic.List<net_pb.PBIntKeyValue> _equipPanel = new global::System.Collections.Generic.List<net_pb.PBIntKeyValue>();
        [global::ProtoBuf.ProtoMember(5, Name=@"equipPanel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_pb.PBIntKeyValue> equipPanel
        {
            get { return _equipPanel; }
        }
      
        private readonly global::System.Collections.Generic.List<net_pb.PBItem> _equipItem = new global::System.Collections.Generic.List<net_pb.PBItem>();
        [global::ProtoBuf.ProtoMember(6, Name=@"equipItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<net_pb.PBItem> equipItem
        {
            get { return _equipItem; }
        }
      
        /// <summary>
        /// Initialized to default(PBInts), the same value named in DefaultValue, so an unset
        /// openGrid is left off the wire.
        /// </summary>
        private PBInts _openGrid = default(PBInts);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"openGrid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(PBInts))]
        public PBInts openGrid
        {
            get { return _openGrid; }
            set { _openGrid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
