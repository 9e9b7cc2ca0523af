/*
 * Protobuf-net message with a required trackRoleId, name, countryId, point, totalTime and time,
 * plus optional allianceName and allianceTag. Backing fields for the required members are declared
 * at the top without initializers. The optional strings sit next to their properties and start as
 * string.Empty to match DefaultValue(""). No constructor is declared, so the compiler's
 * parameterless one serves protobuf-net. The member names are written without the @ prefix, which
 * changes nothing for these plain identifiers.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTrackInfo")]
    public class S2CTrackInfo : global::ProtoBuf.IExtensible
    {
        private long _trackRoleId;
        private string _name;
        private int _countryId;
        /// <summary>
        /// Required nested message in field 5. Nothing here assigns it, so it holds the type's
        /// default until set.
        /// </summary>
        private PBPoint _point;
        /// <summary>
        /// totalTime and time are doubles, and both are required, so they are always written.
        /// </summary>
        private double _totalTime;
        private double _time;
        private global::ProtoBuf.IExtension extensionObject;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="trackRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long trackRoleId
        {
            get { return _trackRoleId; }
            set { _trackRoleId = value; }
        }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        
        /// <summary>
        /// Declared between required members, but field numbers, not declaration order, set the
        /// wire position; this is field 3.
        /// </summary>
        private string _allianceName = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }
        
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="countryId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int countryId
        {
            get { return _countryId; }
            set { _countryId = value; }
        }
        
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="point", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }
        
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="totalTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double totalTime
        {
            get { return _totalTime; }
            set { _totalTime = value; }
        }
        
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double time
        {
            get { return _time; }
            set { _time = value; }
        }
        
        /// <summary>
        /// Field 8, optional. An empty allianceTag is skipped on write and decodes back to
        /// string.Empty.
        /// </summary>
        private string _allianceTag = string.Empty;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceTag
        {
            get { return _allianceTag; }
            set { _allianceTag = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }   
}
