/*
 * Two protobuf-net contracts, PBWorldBoss with eight fields and PBWorldBossCD with three, and both
 * mark every member IsRequired = true. Required members are written even when zero or empty, so
 * the encoded size does not shrink for default values as it does in the optional contracts.
 * Neither class declares DefaultValue attributes or field initialisers.
 */
using System;
using ProtoBuf;
namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PBWorldBoss")]
    public class PBWorldBoss : global::ProtoBuf.IExtensible
    {
        private int _worldBossId;
        private int _gdId;
        private int _endTime;
        private int _state;
        private long _killerId;
        /// <summary>
        /// With no initialiser, a PBWorldBoss built in code has a null killerName until one is
        /// assigned or decoded.
        /// </summary>
        private string _killerName;
        private int _lost_hp;
        private int _max_hp;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"worldBossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int worldBossId
        {
            get { return _worldBossId; }
            set { _worldBossId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"gdId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gdId
        {
            get { return _gdId; }
            set { _gdId = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// killerId is 64-bit like the role ids elsewhere in this namespace, while the other
        /// numeric members of PBWorldBoss are 32-bit.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"killerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long killerId
        {
            get { return _killerId; }
            set { _killerId = value; }
        }
        /// <summary>
        /// Tag 6 is the only string in PBWorldBoss and is encoded as length-prefixed UTF-8.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"killerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string killerName
        {
            get { return _killerName; }
            set { _killerName = value; }
        }
        /// <summary>
        /// lost_hp and max_hp are separate 32-bit ints, and nothing here keeps lost_hp within
        /// max_hp. A caller that wants a ratio computes it, for example 250 lost of 1000 max is 25
        /// percent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"lost_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int lost_hp
        {
            get { return _lost_hp; }
            set { _lost_hp = value; }
        }
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"max_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int max_hp
        {
            get { return _max_hp; }
            set { _max_hp = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A separate contract with its own tag numbers starting again at 1. Tag 1 here has no tie on
    /// the wire to tag 1 of PBWorldBoss.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PBWorldBossCD")]
    public class PBWorldBossCD : global::ProtoBuf.IExtensible
    {

        private int _worldBossId;
        private int _productId;
        private int _lastCD;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"worldBossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int worldBossId
        {
            get { return _worldBossId; }
            set { _worldBossId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"productId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int productId
        {
            get { return _productId; }
            set { _productId = value; }
        }
        /// <summary>
        /// lastCD is a plain 32-bit int with no unit enforced here. Because it is required, it is
        /// sent even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"lastCD", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int lastCD
        {
            get { return _lastCD; }
            set { _lastCD = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
