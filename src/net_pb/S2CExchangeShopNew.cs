/*
 * Holds four optional ints at tags 1 to 4: eid, exchangeNum, firstExchangeTime and everyRoundNum.
 * Each is omitted on write when 0 and left at 0 when absent on read. Tags 1 and 2 line up with
 * S2CExchangeShop, so a reader using that class treats tags 3 and 4 as unknown and keeps them in
 * its extension store.
 */
using System;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CExchangeShopNew")]
    public class S2CExchangeShopNew : global::ProtoBuf.IExtensible
    {
        private int _eid;
        private int _exchangeNum;
        private int _firstExchangeTime;
        private int _everyRoundNum;
        private global::ProtoBuf.IExtension extensionObject;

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
        /// <summary>
        /// firstExchangeTime is an int with no unit or range check here. 0 is both its default and
        /// the value read when tag 3 is missing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"firstExchangeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int firstExchangeTime
        {
            get { return _firstExchangeTime; }
            set { _firstExchangeTime = value; }
        }
        /// <summary>
        /// everyRoundNum is stored as sent. A negative value is accepted and encodes as a ten-byte
        /// varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"everyRoundNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int everyRoundNum
        {
            get { return _everyRoundNum; }
            set { _everyRoundNum = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
