/*
 * Pairs a 64-bit roleId (tag 1) with a list of PBRoleAircraftCVEquip entries (tag 2) for
 * protobuf-net; S2CRoleAircraftCVEquipOneKeyOff holds the same element type at tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CRoleAircraftCVEquips")]
  public class S2CRoleAircraftCVEquips : IExtensible
  {
    private long _roleId = default(long);
    [ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(long))]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Readonly, so decoding adds to this list; merging a second message into the same instance
    /// places its entries after the first message's.
    /// </summary>
    private readonly List<PBRoleAircraftCVEquip> _cvEquips = new List<PBRoleAircraftCVEquip>();
    [ProtoMember(2, Name=@"cvEquips", DataFormat = DataFormat.Default)]
    public List<PBRoleAircraftCVEquip> cvEquips
    {
      get { return _cvEquips; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
