/*
 * Reports a change to one resource point: a position int, a type and a level, each optional with
 * default 0. The position is a single int, so how it maps to map coordinates is decided outside
 * this class.
 */
namespace net_pb {
  using ProtoBuf;
  using System;
  
  
  /// <summary>
  /// 资源点更新信息
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PBSeekResUpdate")]
  [global::System.Serializable]
  public class PBSeekResUpdate : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// Position 0 is the default and is not serialized, so after decoding it cannot be told apart
    /// from a missing field.
    /// </summary>
    private int _pos;
    
    private int _type;
    
    private int _level;
    
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// 位置信息
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="pos", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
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
    /// 类型
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="type", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int type
    {
      get
      {
        return this._type;
      }
      set
      {
        this._type = value;
      }
    }
    
    /// <summary>
    /// 等级
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="level", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int level
    {
      get
      {
        return this._level;
      }
      set
      {
        this._level = value;
      }
    }

    /// <summary>
    /// Keeps unknown fields so that re-encoding this update does not drop them.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
