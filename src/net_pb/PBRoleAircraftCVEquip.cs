/*
 * Describes one island equipment item fitted to a vehicle, as a protobuf-net message: a production
 * id, a position, an item id, and a repeated list of PBRoleAircraftCVEquipSkillEffect entries,
 * each an effect id with a value. Fields are stored as received. Nothing here ties pos to a slot
 * range or checks the item id.
 */
namespace net_pb {
  using ProtoBuf;
  using System;
  using System.Collections.Generic;
  
  
  /// <summary>
  /// 载具岛屿设备
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PBRoleAircraftCVEquip")]
  [global::System.Serializable]
  public class PBRoleAircraftCVEquip : global::ProtoBuf.IExtensible {
    
    private int _produceId;
    
    /// <summary>
    /// Optional with default 0, so a position of 0 is not sent and, after decoding, cannot be told
    /// apart from a missing field.
    /// </summary>
    private int _pos;
    
    private int _itemId;
    
    /// <summary>
    /// A getter-only list that protobuf-net fills in place. Repeated deserialization into one
    /// instance appends rather than replaces, and an empty list encodes to nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBRoleAircraftCVEquipSkillEffect> _skillEffects = new global::System.Collections.Generic.List<PBRoleAircraftCVEquipSkillEffect>();
    
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="produceId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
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
    /// 位置
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="pos", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int pos
    {
      get
      {
        return this._pos;
      }
      set
      {
        this._pos = value;
      }
    }
    
    /// <summary>
    /// 道具
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="itemId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int itemId
    {
      get
      {
        return this._itemId;
      }
      set
      {
        this._itemId = value;
      }
    }
    
    /// <summary>
    /// 设备效果
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name="skillEffects", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBRoleAircraftCVEquipSkillEffect> skillEffects
    {
      get
      {
        return this._skillEffects;
      }
    }

    /// <summary>
    /// Preserves unknown fields across a decode and re-encode.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
