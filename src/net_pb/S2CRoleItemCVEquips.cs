/*
 * Pairs a 64-bit roleId (tag 1) with a list of PBRoleItemCVEquip entries (tag 2) for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CRoleItemCVEquips")]
  public class S2CRoleItemCVEquips : IExtensible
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
    /// No setter: protobuf-net appends decoded entries to this list, so it is never null, and an
    /// empty list writes no tag 2.
    /// </summary>
    private readonly List<PBRoleItemCVEquip> _itemCVEquips = new List<PBRoleItemCVEquip>();
    [ProtoMember(2, Name=@"itemCVEquips", DataFormat = DataFormat.Default)]
    public List<PBRoleItemCVEquip> itemCVEquips
    {
      get { return _itemCVEquips; }
    }
    /// <summary>
    /// Keeps tags outside this contract so they survive a read and a later write.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
