/*
 * Groups one battle time window with the S2CBattleTopAlliance entries that belong to it. The
 * window is identified by battleTimeId and has begin and end times held as strings. protobuf-net
 * writes scalar tags 1 to 3 only when they differ from their defaults, and appends each decoded
 * alliance to the readonly list at tag 4.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBattleTopTime")]
    public class S2CBattleTopTime : global::ProtoBuf.IExtensible
    {
        private int _battleTimeId;
        /// <summary>
        /// Times are strings here, unlike the int times in S2CBattleTop. Their format is not parsed
        /// or checked in this class, and both start empty.
        /// </summary>
        private string _beginTime = string.Empty;
        private string _endTime = string.Empty;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// The list is never null. Decoding into a fresh object starts it empty, while merging into
        /// an existing object appends after its current entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<S2CBattleTopAlliance> _battleTopAlliances = new global::System.Collections.Generic.List<S2CBattleTopAlliance>();
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"battleTimeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleTimeId
        {
            get { return _battleTimeId; }
            set { _battleTimeId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"beginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string beginTime
        {
            get { return _beginTime; }
            set { _beginTime = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"endTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        [global::ProtoBuf.ProtoMember(4, Name = @"battleTopAlliances", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CBattleTopAlliance> battleTopAlliances
        {
            get { return _battleTopAlliances; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
