/*
 * Holds one alliance's battle entry as a protobuf-net message with ten optional fields. The first
 * five are id, name, tag, icon and power; the rest are zone, point, member count, group and state.
 * S2CBattleAlliances and S2CBattleTime both carry lists of this type, so changing a tag number
 * here changes how both of them decode. Numbers are written as varints and strings are
 * length-prefixed. A field left at its default, 0 or the empty string, is not written at all.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CBattleAlliance")]
  public partial class S2CBattleAlliance : global::ProtoBuf.IExtensible
  {
    public S2CBattleAlliance() {}

    /// <summary>
    /// A long varint takes one byte for small ids and up to ten bytes for large ones.
    /// </summary>
    private long _allianceId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long allianceId
    {
      get { return _allianceId; }
      set { _allianceId = value; }
    }
  
    /// <summary>
    /// Starts as string.Empty rather than null, so if the sender leaves the name out, reading still
    /// gives an empty string. This matches the DefaultValue("") on the property.
    /// </summary>
    private string _allianceName = string.Empty;
    /// <summary>
    /// DataFormat.Default on a string means UTF-8 bytes preceded by a length prefix.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceName
    {
      get { return _allianceName; }
      set { _allianceName = value; }
    }

    private string _allianceTag = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceTag
    {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }

    private string _allianceIcon = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"allianceIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceIcon
    {
      get { return _allianceIcon; }
      set { _allianceIcon = value; }
    }

    /// <summary>
    /// TwosComplement writes any negative long as a ten-byte varint. For example, -1 costs ten
    /// bytes where 1 costs one.
    /// </summary>
    private long _alliancePower;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"alliancePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long alliancePower
    {
      get { return _alliancePower; }
      set { _alliancePower = value; }
    }
  
    /// <summary>
    /// Zone, point, member count and group are plain int32 varints, and this class checks no range
    /// on them.
    /// </summary>
    private int _battleZone;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"battleZone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battleZone
    {
      get { return _battleZone; }
      set { _battleZone = value; }
    }

    private int _battlePoint;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"battlePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battlePoint
    {
      get { return _battlePoint; }
      set { _battlePoint = value; }
    }

    private int _memberCount;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"memberCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int memberCount
    {
      get { return _memberCount; }
      set { _memberCount = value; }
    }

    private int _battleGroup;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"battleGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battleGroup
    {
      get { return _battleGroup; }
      set { _battleGroup = value; }
    }

    /// <summary>
    /// Carries a bare int with no enum or range check, so whatever value the sender writes arrives
    /// unchanged.
    /// </summary>
    private int _state;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Keeps unrecognised fields on this alliance entry so that re-serializing writes them back
    /// out.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
