/*
 * Records one equipment skill's cooldown window as a protobuf-net message: a production id, a
 * category, and the cdStart and cdEnd ints. The two cooldown bounds are independent fields;
 * nothing here requires cdEnd to be at or after cdStart or computes a remaining time from them.
 */
namespace net_pb {
  using ProtoBuf;
  using System;
  
  
  /// <summary>
  /// 设备技能
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PBRoleAircraftCVEquipSkill")]
  [global::System.Serializable]
  public class PBRoleAircraftCVEquipSkill : global::ProtoBuf.IExtensible {
    
    private int _produceId;
    
    /// <summary>
    /// The category is an opaque int, and any value round-trips unchanged.
    /// </summary>
    private int _category;
    
    private int _cdStart;
    
    /// <summary>
    /// Example: cdStart 100 and cdEnd 160 encode as two separate varint fields with tags 0x18 and
    /// 0x20. A span such as 60 exists only if a caller subtracts the two.
    /// </summary>
    private int _cdEnd;
    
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
    /// 技能分类
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="category", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int category
    {
      get
      {
        return this._category;
      }
      set
      {
        this._category = value;
      }
    }
    
    /// <summary>
    /// CD开始
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="cdStart", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int cdStart
    {
      get
      {
        return this._cdStart;
      }
      set
      {
        this._cdStart = value;
      }
    }
    
    /// <summary>
    /// CD结束
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired=false, Name="cdEnd", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int cdEnd
    {
      get
      {
        return this._cdEnd;
      }
      set
      {
        this._cdEnd = value;
      }
    }

    /// <summary>
    /// Holds fields outside this contract so they are not lost on re-serialization.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
