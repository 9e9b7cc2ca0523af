/*
 * Carries a produceId and a position (tags 1 and 2) with a PBCVEquip (tag 3) through protobuf-net.
 * It holds the same data as S2CCVEquipInstall without equipId, and its tags sit one lower, so
 * neither type can read the other's bytes field for field.
 */
using System;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CCVEquipUninstall")]
  public class S2CCVEquipUninstall : IExtensible
  {
    private int _produceId = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"produceId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int produceId
    {
      get { return _produceId; }
      set { _produceId = value; }
    }
    private int _position = default(int);
    [ProtoMember(2, IsRequired = false, Name=@"position", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int position
    {
      get { return _position; }
      set { _position = value; }
    }
    /// <summary>
    /// Stays null when tag 3 is absent, so the uninstall reply can arrive without any equipment
    /// data.
    /// </summary>
    private PBCVEquip _cvEquip = null;
    [ProtoMember(3, IsRequired = false, Name=@"cvEquip", DataFormat = DataFormat.Default)]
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
