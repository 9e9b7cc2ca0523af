/*
 * Declares a protobuf-net message with three integer fields that are written on every
 * serialization, plus an optional integer and an optional flag that stay off the wire while they
 * equal their defaults. Tags it does not know are kept in a lazily created extension object, so
 * they survive a later re-serialization.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using System.ComponentModel;

namespace net_pb
{
    [Serializable, ProtoContract(Name = @"S2CItemUpdate")]
    public class S2CItemUpdate : IExtensible
    {
        private int _type;
        
        private int _item_id;
        
        private int _num;
        
        private int _destroy_time;
        
        private bool _is_new;
        /// <summary>
        /// IsRequired makes the serializer emit tag 1 even when the value is 0. TwosComplement
        /// means a plain varint, so a negative value such as -1 costs ten bytes instead of one.
        /// </summary>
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
        [ProtoMember(2, IsRequired = true, Name = @"item_id", DataFormat = DataFormat.TwosComplement)]
        public int item_id
        {
            get
            {
                return _item_id;
            }
            set
            {
                _item_id = value;
            }
        }
        [ProtoMember(3, IsRequired = true, Name = @"num", DataFormat = DataFormat.TwosComplement)]
        public int num
        {
            get
            {
                return _num;
            }
            set
            {
                _num = value;
            }
        }
        /// <summary>
        /// Optional with default 0, so a value of 0 is not written and a reader cannot tell it from
        /// an absent tag. A value of 300 would go out as key 0x20 followed by the varint bytes 0xAC
        /// 0x02.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"destroy_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int destroy_time
        {
            get
            {
                return _destroy_time;
            }
            set
            {
                _destroy_time = value;
            }
        }
        [ProtoMember(5, IsRequired = false, Name = @"is_new", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool is_new
        {
            get
            {
                return _is_new;
            }
            set
            {
                _is_new = value;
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
    
}
