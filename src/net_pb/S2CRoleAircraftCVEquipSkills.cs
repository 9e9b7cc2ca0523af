/*
 * Pairs a 64-bit roleId (tag 1) with a list of PBRoleAircraftCVEquipSkill entries (tag 2) for
 * protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CRoleAircraftCVEquipSkills")]
  public class S2CRoleAircraftCVEquipSkills : IExtensible
  {
    /// <summary>
    /// A long written as TwosComplement is a plain varint, so a roleId of 1000000 takes three bytes
    /// after the key; 0 equals the default and is omitted.
    /// </summary>
    private long _roleId = default(long);
    [ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(long))]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private readonly List<PBRoleAircraftCVEquipSkill> _skillInfos = new List<PBRoleAircraftCVEquipSkill>();
    [ProtoMember(2, Name=@"skillInfos", DataFormat = DataFormat.Default)]
    public List<PBRoleAircraftCVEquipSkill> skillInfos
    {
      get { return _skillInfos; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
