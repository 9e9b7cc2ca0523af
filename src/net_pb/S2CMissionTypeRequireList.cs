/*
 * Declares a two-level protobuf-net list. The outer message repeats S2CMissionTypeRequire entries,
 * and each entry pairs a required integer type with a repeated list of S2CMissionRequire records.
 * Each record has a required integer type, an optional string and two optional integers, and none
 * of the optional members is written while it equals its default. All lists are getter-only and
 * pre-allocated, so the deserializer adds into them.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using System.ComponentModel;

namespace net_pb
{
    [Serializable, ProtoContract(Name = @"S2CMissionTypeRequireList")]
    public class S2CMissionTypeRequireList : IExtensible
    {
        /// <summary>
        /// Decoded entries are appended here, so reading into an instance that already holds
        /// entries accumulates them.
        /// </summary>
        private readonly List<S2CMissionTypeRequire> _requires = new List<S2CMissionTypeRequire>();
        [ProtoMember(1, Name = @"requires", DataFormat = DataFormat.Default)]
        public List<S2CMissionTypeRequire> requires
        {
            get
            {
                return _requires;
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
    
    [Serializable, ProtoContract(Name = @"S2CMissionTypeRequire")]
    public class S2CMissionTypeRequire : IExtensible
    {
        private int _type;
        
        private readonly List<S2CMissionRequire> _require = new List<S2CMissionRequire>();
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        /// <summary>
        /// Each requirement is a nested tag-2 record with key 0x12. A type with no requirements is
        /// sent as just its tag-1 value.
        /// </summary>
        [ProtoMember(2, Name = @"require", DataFormat = DataFormat.Default)]
        public List<S2CMissionRequire> require
        {
            get
            {
                return _require;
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
    
    [Serializable, ProtoContract(Name = @"S2CMissionRequire")]
    public class S2CMissionRequire : IExtensible
    {
        private int _type;
        
        /// <summary>
        /// Initialised to string.Empty to match DefaultValue(""). An absent tag 2 leaves "", and ""
        /// is never written.
        /// </summary>
        private string _arg1 = string.Empty;
        
        private int _arg2;
        
        private int _arg3;
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        [ProtoMember(2, IsRequired = false, Name = @"arg1", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string arg1
        {
            get
            {
                return _arg1;
            }
            set
            {
                _arg1 = value;
            }
        }
        /// <summary>
        /// arg2 and arg3 are both dropped when they are 0. For example, arg2 = 5 with arg3 = 0 adds
        /// only 0x18 0x05, after the type and any non-empty arg1.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = @"arg2", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int arg2
        {
            get
            {
                return _arg2;
            }
            set
            {
                _arg2 = value;
            }
        }
        [ProtoMember(4, IsRequired = false, Name = @"arg3", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int arg3
        {
            get
            {
                return _arg3;
            }
            set
            {
                _arg3 = value;
            }
        }
        #region IExtensible
        /// <summary>
        /// Keeps unrecognised tags, so a re-serialized record still carries them.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
        #endregion
    }
    
}
