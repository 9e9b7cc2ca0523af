/*
 * Groups the alliances and buildings of one battle into one message. It holds two repeated
 * nested-message lists, tags 1 and 2, and an int flag, tag 3. Readers walk allianceInfos for
 * S2CBattleBermudaAllianceInfo entries and buildings for S2CBermudaBuilding entries.
 */
namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"S2CBattleBermudaWarInfos")]
    public class S2CBattleBermudaWarInfos : global::ProtoBuf.IExtensible
    {
        public S2CBattleBermudaWarInfos() {}
        

        /// <summary>
        /// The readonly list is never null and is empty when tag 1 is absent. Each entry is written
        /// as its own length-delimited nested message.
        /// </summary>
        private readonly global::System.Collections.Generic.List<S2CBattleBermudaAllianceInfo> _allianceInfos = new global::System.Collections.Generic.List<S2CBattleBermudaAllianceInfo>();

        [global::ProtoBuf.ProtoMember(1, Name = @"allianceInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CBattleBermudaAllianceInfo> allianceInfos
        {
            get { return _allianceInfos; }
        }
  
        /// <summary>
        /// The list order follows the order of entries on the wire. Nothing here sorts the
        /// buildings or checks them for duplicates.
        /// </summary>
        private readonly global::System.Collections.Generic.List<S2CBermudaBuilding> _buildings = new global::System.Collections.Generic.List<S2CBermudaBuilding>();

        [global::ProtoBuf.ProtoMember(2, Name = @"buildings", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CBermudaBuilding> buildings
        {
            get { return _buildings; }
        }

        /// <summary>
        /// isFinish is an int rather than a bool. Its default of 0 is not written, so a missing tag
        /// 3 reads as 0.
        /// </summary>
        private int _isFinish = default(int);

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"isFinish", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isFinish
        {
            get { return _isFinish; }
            set { _isFinish = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
