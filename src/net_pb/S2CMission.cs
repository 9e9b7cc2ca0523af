/*
 * Declares a protobuf-net message that is only a repeated list of S2CMissionInfo sub-messages,
 * each carrying three required integer fields. The outer list is getter-only and pre-allocated, so
 * deserialization appends decoded entries to it. An empty list writes nothing, and each entry goes
 * out as a tag-1 record with key 0x0A.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace net_pb
{
    [Serializable, ProtoContract(Name = @"S2CMission")]
    public class S2CMission : IExtensible
    {
        private readonly List<S2CMissionInfo> _infos = new List<S2CMissionInfo>();
        [ProtoMember(1, Name = @"infos", DataFormat = DataFormat.Default)]
        public List<S2CMissionInfo> infos
        {
            get
            {
                return _infos;
            }
        }
        #region IExtensible
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
    [Serializable, ProtoContract(Name = @"S2CMissionInfo")]
    public class S2CMissionInfo : IExtensible
    {
        private int _id;
        
        private int _state;
        
        private int _group;
        /// <summary>
        /// All three members are required, so even an all-zero entry is written in full: 0x08 0x00
        /// 0x10 0x00 0x18 0x00, six bytes in all.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        [ProtoMember(2, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }
        [ProtoMember(3, IsRequired = true, Name = @"group", DataFormat = DataFormat.TwosComplement)]
        public int group
        {
            get
            {
                return _group;
            }
            set
            {
                _group = value;
            }
        }
        #region IExtensible
        /// <summary>
        /// Holds tags outside 1 to 3 so that they are not lost when the record is written again.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
}
