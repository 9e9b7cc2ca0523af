/*
 * Carries two optional ints, eid and exchangeNum, at tags 1 and 2. protobuf-net omits either one
 * when it is 0, so an empty message decodes to both fields being 0.
 */
using System;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CExchangeShop")]
    public class S2CExchangeShop : global::ProtoBuf.IExtensible
    {
        private int _eid;
        private int _exchangeNum;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Tags 1 and 2 match the first two fields of S2CExchangeShopNew. Data in this shape
        /// therefore decodes into that class with its later fields left at 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"eid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int eid
        {
            get { return _eid; }
            set { _eid = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"exchangeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int exchangeNum
        {
            get { return _exchangeNum; }
            set { _exchangeNum = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
