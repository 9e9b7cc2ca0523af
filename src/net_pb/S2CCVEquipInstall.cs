/*
 * Holds an equipment id, a produceId, a position and a PBCVEquip under tags 1 to 4 for
 * protobuf-net. The three integers fall back to 0 and cvEquip to null when their tags are absent,
 * so on the reading side a position of 0 cannot be told apart from a missing one.
 */
using System;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CCVEquipInstall")]
  public class S2CCVEquipInstall : IExtensible
  {
    private int _equipId = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"equipId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    private int _produceId = default(int);
    [ProtoMember(2, IsRequired = false, Name=@"produceId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int produceId
    {
      get { return _produceId; }
      set { _produceId = value; }
    }
    private int _position = default(int);
    [ProtoMember(3, IsRequired = false, Name=@"position", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int position
    {
      get { return _position; }
      set { _position = value; }
    }
    /// <summary>
    /// Serialized as a length-prefixed nested message; a null value writes no tag 4 at all.
    /// </summary>
    private PBCVEquip _cvEquip = null;
    [ProtoMember(4, IsRequired = false, Name=@"cvEquip", DataFormat = DataFormat.Default)]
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
