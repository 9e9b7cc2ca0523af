/*
 * A two-field protobuf-net message holding one effect id with its integer value; it is the element
 * type of the skillEffects list in PBRoleAircraftCVEquip.
 */
namespace net_pb {
  using ProtoBuf;
  using System;
  
  
  /// <summary>
  /// 设备技能效果
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PBRoleAircraftCVEquipSkillEffect")]
  [global::System.Serializable]
  public class PBRoleAircraftCVEquipSkillEffect : global::ProtoBuf.IExtensible {
    
    private int _effectId;
    
    /// <summary>
    /// An int with no scale attached here. A negative value is allowed and costs ten bytes on the
    /// wire as a two's-complement varint.
    /// </summary>
    private int _effectValue;
    
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// 效果Id
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="effectId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int effectId
    {
      get
      {
        return this._effectId;
      }
      set
      {
        this._effectId = value;
      }
    }
    
    /// <summary>
    /// 效果值
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="effectValue", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int effectValue
    {
      get
      {
        return this._effectValue;
      }
      set
      {
        this._effectValue = value;
      }
    }

    /// <summary>
    /// Returns the unknown-field store, creating it only when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
