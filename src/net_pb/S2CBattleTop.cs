/*
 * Holds eight optional int fields, tags 1 to 8, describing one battle entry: an id, a group, a
 * previous cycle id and several time points. protobuf-net serializes through the properties. A
 * value of 0 is omitted on write and an absent tag leaves the field at 0, so a zero time cannot be
 * told apart from one that was never sent.
 */
using System;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBattleTop")]
    public class S2CBattleTop : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Setters store values exactly as given. Nothing here checks ranges or compares the time
        /// fields with each other, so any ordering among them is the sender's concern.
        /// </summary>
        private int _id;
        private int _startTime;
        private int _group;
        private int _preBattleCycleId;
        private int _signupStartTime;
        private int _signupEndTime;
        private int _endTime;
        private int _showEndTime;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Tags 1 to 8 must match the peer's schema. TwosComplement writes each int as a varint, so
        /// small positive values take one or two bytes while negatives take ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int group
        {
            get { return _group; }
            set { _group = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"preBattleCycleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int preBattleCycleId
        {
            get { return _preBattleCycleId; }
            set { _preBattleCycleId = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"signupStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int signupStartTime
        {
            get { return _signupStartTime; }
            set { _signupStartTime = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"signupEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int signupEndTime
        {
            get { return _signupEndTime; }
            set { _signupEndTime = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        /// <summary>
        /// showEndTime holds tag 8. A new field needs a tag this message does not yet use, for
        /// example 9, to stay readable by peers that do not know it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"showEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int showEndTime
        {
            get { return _showEndTime; }
            set { _showEndTime = value; }
        }
        /// <summary>
        /// Keeps fields with unrecognised tags so they are written back out when this object is
        /// serialized again. extensionObject stays null until a call passes createIfMissing as
        /// true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
