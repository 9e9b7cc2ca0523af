/*
 * Wraps one PBCVEquip under tag 1 for protobuf-net; when that tag is missing from the stream,
 * cvEquip stays null, so readers have to check for null before use.
 */
using System;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CCVEquipChange")]
  public class S2CCVEquipChange : IExtensible
  {
    private PBCVEquip _cvEquip = null;
    [ProtoMember(1, IsRequired = false, Name=@"cvEquip", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue(null)]
    public PBCVEquip cvEquip
    {
      get { return _cvEquip; }
      set { _cvEquip = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
