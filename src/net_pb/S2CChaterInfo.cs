/*
 * Describes a chat participant for protobuf-net: five required fields for identity, name and two
 * counts, then four optional alliance fields. The optional fields start at values equal to their
 * DefaultValue attributes. An instance built by the parameterless constructor therefore serializes
 * none of them, and a reader whose input lacks them keeps those same starting values. Tags it does
 * not know are kept through the explicit IExtensible member.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
    [Serializable, ProtoContract(Name = @"S2CChaterInfo")]
    public class S2CChaterInfo : IExtensible
    {

        private long _role_id;
        private long _user_id;
        private string _name;
        private int _power;
        private int _kill;
        /// <summary>
        /// These initializers must match the DefaultValue attributes below; if they differed, a
        /// value left unset would be written anyway and a missing field would read back as
        /// something other than its declared default.
        /// </summary>
        private long _alliance_id = default(long);
        private string _alliance_name = string.Empty;
        private string _alliance_tag = string.Empty;
        private int _alliance_rank = default(int);
        private IExtension extensionObject;

        /// <summary>
        /// Required members are written on every serialize, whatever their value.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = DataFormat.TwosComplement)]
        public long role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.TwosComplement)]
        public long user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"power", DataFormat = DataFormat.TwosComplement)]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }
        [ProtoMember(5, IsRequired = true, Name = @"kill", DataFormat = DataFormat.TwosComplement)]
        public int kill
        {
            get { return _kill; }
            set { _kill = value; }
        }
        [DefaultValue(default(long))]
        [ProtoMember(6, IsRequired = false, Name = @"alliance_id", DataFormat = DataFormat.TwosComplement)]
        public long alliance_id
        {
            get { return _alliance_id; }
            set { _alliance_id = value; }
        }
        /// <summary>
        /// With DefaultValue(""), an empty alliance_name is omitted on write, so a reader sees no
        /// tag 7 and keeps its own empty starting value.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(7, IsRequired = false, Name = @"alliance_name", DataFormat = DataFormat.Default)]
        public string alliance_name
        {
            get { return _alliance_name; }
            set { _alliance_name = value; }
        }
        [DefaultValue("")]
        [ProtoMember(8, IsRequired = false, Name = @"alliance_tag", DataFormat = DataFormat.Default)]
        public string alliance_tag
        {
            get { return _alliance_tag; }
            set { _alliance_tag = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(9, IsRequired = false, Name = @"alliance_rank", DataFormat = DataFormat.TwosComplement)]
        public int alliance_rank
        {
            get { return _alliance_rank; }
            set { _alliance_rank = value; }
        }

        public S2CChaterInfo()
        {

        }


        /// <summary>
        /// Hands protobuf-net the extension slot where fields with unknown tags are held; with
        /// createIfMissing true the helper allocates it on first use, otherwise it may return null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
