/*
 * Pairs an equipment id (tag 1) with a PBCVEquip (tag 2) for protobuf-net; an equipId of 0 equals
 * its DefaultValue and is not written.
 */
using System;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CCVEquipSkillUse")]
  public class S2CCVEquipSkillUse : IExtensible
  {
    private int _equipId = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"equipId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    /// <summary>
    /// Left null when tag 2 is absent; when set, it is encoded under tag 2 as a length-prefixed
    /// nested message.
    /// </summary>
    private PBCVEquip _cvEquip = null;
    [ProtoMember(2, IsRequired = false, Name=@"cvEquip", DataFormat = DataFormat.Default)]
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
