/*
 * Pairs a 64-bit roleId (tag 1) with a list of PBCVEquip entries (tag 2). That is the same element
 * type that S2CCVEquipChange and the install, upgrade and skill replies each carry singly.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CRoleCVEquips")]
  public class S2CRoleCVEquips : IExtensible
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
    /// Each PBCVEquip is written as its own length-prefixed entry under tag 2, and nothing is
    /// written when the list is empty.
    /// </summary>
    private readonly List<PBCVEquip> _cvEquips = new List<PBCVEquip>();
    [ProtoMember(2, Name=@"cvEquips", DataFormat = DataFormat.Default)]
    public List<PBCVEquip> cvEquips
    {
      get { return _cvEquips; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
