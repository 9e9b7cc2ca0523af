/*
 * Protobuf-net contract PBPeculiarGeniusRanker holding one record made of two 64-bit ids, five
 * 32-bit integers, a double and six strings at tags 1 to 14. Each backing field sits next to the
 * property that reads and writes it. The string fields start as string.Empty to match their
 * DefaultValue(""), so a record decoded from a message that omits them yields empty strings rather
 * than null, and empty strings are not written back out.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PBPeculiarGeniusRanker")]
    public class PBPeculiarGeniusRanker : global::ProtoBuf.IExtensible
    {
        private long _roleId;
        /// <summary>
        /// roleId is a 64-bit value encoded as a varint. Zero is treated as unset and skipped.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(long))]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private int _memberId;
        /// <summary>
        /// memberId through level, at tags 2 to 6, are 32-bit varints. A negative value is legal
        /// but costs ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"memberId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int memberId
        {
            get { return _memberId; }
            set { _memberId = value; }
        }
        private int _buildId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int buildId
        {
            get { return _buildId; }
            set { _buildId = value; }
        }
        private int _geniusId;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"geniusId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int geniusId
        {
            get { return _geniusId; }
            set { _geniusId = value; }
        }
        private int _geniusLine;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"geniusLine", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int geniusLine
        {
            get { return _geniusLine; }
            set { _geniusLine = value; }
        }
        private int _level;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private double _talent;
        /// <summary>
        /// The default is given as default(double), which matches the property type, so only a
        /// non-zero talent is written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"talent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(double))]
        public double talent
        {
            get { return _talent; }
            set { _talent = value; }
        }

        /// <summary>
        /// Initialised to string.Empty so the property does not read null before a value arrives.
        /// The setter does not reject a later null.
        /// </summary>
        private string _roleName = string.Empty;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string roleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }
        private string _avater = string.Empty;
        /// <summary>
        /// Tag 9 uses the avater spelling and is separate from avatarCustom at tag 10. Both go on
        /// the wire as UTF-8 strings.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"avater", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string avater
        {
            get { return _avater; }
            set { _avater = value; }
        }
        private string _avatarCustom = string.Empty;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string avatarCustom
        {
            get { return _avatarCustom; }
            set { _avatarCustom = value; }
        }
        private long _allianceId;
        /// <summary>
        /// allianceId is the second 64-bit id. Its default is 0 and is not sent, so a record
        /// without this value reads back 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(long))]
        public long allianceId
        {
            get { return _allianceId; }
            set { _allianceId = value; }
        }
        private string _allianceTag = string.Empty;
        /// <summary>
        /// The three alliance strings at tags 12 to 14 follow the same empty-default rule as
        /// roleName: on read, an empty string and an absent field look the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceTag
        {
            get { return _allianceTag; }
            set { _allianceTag = value; }
        }
        private string _allianceName = string.Empty;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }
        private string _allianceIcon = string.Empty;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"allianceIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceIcon
        {
            get { return _allianceIcon; }
            set { _allianceIcon = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Keeps any tag this class does not map, so a record read from a newer schema can be sent
        /// on without losing data.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
