/*
 * Describes one island equipment item for the wire: ids for the equipment, its config and its
 * production, a cooldown time, a new flag, and a repeated list of PBCVEquipSkill entries.
 * PBCVEquipSkill carries its own equipId field, and nothing here checks that it agrees with this
 * item's equipId.
 */
namespace net_pb {
  using ProtoBuf;
  using System;
  using System.Collections.Generic;
  
  
  /// <summary>
  /// 岛屿设备
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PBCVEquip")]
  [global::System.Serializable]
  public class PBCVEquip : global::ProtoBuf.IExtensible {
    
    private int _equipId;
    
    private int _infoId;
    
    private int _produceId;
    
    /// <summary>
    /// A plain int with no unit or range applied by this class. A negative value is allowed but
    /// takes ten bytes on the wire under two's-complement varint encoding.
    /// </summary>
    private int _skillCdTime;
    
    /// <summary>
    /// An int rather than a bool, so any value round-trips unchanged; 0 is the default and is
    /// omitted when serializing.
    /// </summary>
    private int _isNew;
    
    /// <summary>
    /// Has no setter: the list is created once and protobuf-net fills it in place through the
    /// getter. Deserializing twice into the same instance appends to the existing items rather than
    /// replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBCVEquipSkill> _skillEffects = new global::System.Collections.Generic.List<PBCVEquipSkill>();
    
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// 设备Id
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="equipId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int equipId
    {
      get
      {
        return this._equipId;
      }
      set
      {
        this._equipId = value;
      }
    }
    
    /// <summary>
    /// 设备配置Id
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="infoId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int infoId
    {
      get
      {
        return this._infoId;
      }
      set
      {
        this._infoId = value;
      }
    }
    
    /// <summary>
    /// 设备产能Id
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="produceId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int produceId
    {
      get
      {
        return this._produceId;
      }
      set
      {
        this._produceId = value;
      }
    }
    
    /// <summary>
    /// CD时间,减CD卡时间
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired=false, Name="skillCdTime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int skillCdTime
    {
      get
      {
        return this._skillCdTime;
      }
      set
      {
        this._skillCdTime = value;
      }
    }
    
    /// <summary>
    /// 是否为新道具
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired=false, Name="isNew", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int isNew
    {
      get
      {
        return this._isNew;
      }
      set
      {
        this._isNew = value;
      }
    }
    
    /// <summary>
    /// 设备技能效果,用于合并实时生效的技能
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name="skillEffects", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBCVEquipSkill> skillEffects
    {
      get
      {
        return this._skillEffects;
      }
    }

    /// <summary>
    /// Keeps fields that are not in this contract, so a decode and re-encode through this class
    /// does not drop them.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
