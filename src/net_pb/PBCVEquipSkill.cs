/*
 * Holds one equipment skill effect as a protobuf-net message of five ints, each optional with
 * default 0. The scope and state values are opaque codes here; the class neither interprets nor
 * validates them. Zero-valued fields are left out when serializing, so a skill with every field at
 * 0 and no extension data encodes to an empty message.
 */
namespace net_pb {
  using ProtoBuf;
  using System;
  
  
  /// <summary>
  /// 设备技能
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PBCVEquipSkill")]
  [global::System.Serializable]
  public class PBCVEquipSkill : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// Field 1 as a varint: for example, equipId 150 is written as the tag byte 0x08 followed by
    /// 0x96 0x01.
    /// </summary>
    private int _equipId;
    
    private int _effectId;
    
    private int _effectScope;
    
    /// <summary>
    /// Encoded independently of effectScope; nothing in this class ties the two together.
    /// </summary>
    private int _scopeValue;
    
    /// <summary>
    /// Any int round-trips unchanged; no set of valid states is enforced here.
    /// </summary>
    private int _effectState;
    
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
    /// 效果Id
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="effectId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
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
    /// 作用域
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="effectScope", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int effectScope
    {
      get
      {
        return this._effectScope;
      }
      set
      {
        this._effectScope = value;
      }
    }
    
    /// <summary>
    /// 作用值
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired=false, Name="scopeValue", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int scopeValue
    {
      get
      {
        return this._scopeValue;
      }
      set
      {
        this._scopeValue = value;
      }
    }
    
    /// <summary>
    /// 技能状态
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired=false, Name="effectState", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int effectState
    {
      get
      {
        return this._effectState;
      }
      set
      {
        this._effectState = value;
      }
    }

    /// <summary>
    /// Returns the store for unmapped fields, creating it only when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
