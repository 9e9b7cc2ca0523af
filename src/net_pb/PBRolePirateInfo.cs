/*
 * Holds one pirate config's per-role counters, an attack count and a win count, in a protobuf-net
 * message. The class does not reset either count or relate wins to attacks; it only carries the
 * values it is given.
 */
namespace net_pb {
  using ProtoBuf;
  using System;
  
  
  /// <summary>
  /// 海盗信息
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PBRolePirateInfo")]
  [global::System.Serializable]
  public class PBRolePirateInfo : global::ProtoBuf.IExtensible {
    
    private int _pirateId;
    
    /// <summary>
    /// No check compares this value with winCount, and a value of 0 is omitted when serializing.
    /// </summary>
    private int _attCount;
    
    private int _winCount;
    
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// 海盗配置id
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="pirateId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int pirateId
    {
      get
      {
        return this._pirateId;
      }
      set
      {
        this._pirateId = value;
      }
    }
    
    /// <summary>
    /// 今日攻打次数
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="attCount", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int attCount
    {
      get
      {
        return this._attCount;
      }
      set
      {
        this._attCount = value;
      }
    }
    
    /// <summary>
    /// 累计胜利次数
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="winCount", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int winCount
    {
      get
      {
        return this._winCount;
      }
      set
      {
        this._winCount = value;
      }
    }

    /// <summary>
    /// Provides the store for unmapped fields, returning null when it is empty and createIfMissing
    /// is false.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
