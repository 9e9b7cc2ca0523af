/*
 * Holds only a list of PBRoleAircraftCVEquip under tag 1 for protobuf-net. Unlike
 * S2CRoleAircraftCVEquips it has no roleId, so that same list sits at tag 1 instead of tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CRoleAircraftCVEquipOneKeyOff")]
  public class S2CRoleAircraftCVEquipOneKeyOff : IExtensible
  {
    private readonly List<PBRoleAircraftCVEquip> _cvEquips = new List<PBRoleAircraftCVEquip>();
    [ProtoMember(1, Name=@"cvEquips", DataFormat = DataFormat.Default)]
    public List<PBRoleAircraftCVEquip> cvEquips
    {
      get { return _cvEquips; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
