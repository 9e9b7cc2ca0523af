/*
 * Pairs a rank number with a PBRanker entry in one protobuf-net message. The rank is stored as
 * given and is not derived from any list position.
 */
namespace net_pb {
  using ProtoBuf;
  using System;
  
  
  /// <summary>
  /// 带有排名信息的玩家
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PBIndexRanker")]
  [global::System.Serializable]
  public class PBIndexRanker : global::ProtoBuf.IExtensible {
    
    private int _rank;
    
    /// <summary>
    /// Stays null until set or decoded, and a null ranker is not serialized. A decoded message
    /// without field 2 leaves this null, so callers need to check it before use.
    /// </summary>
    private PBRanker _ranker;
    
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// 排名
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="rank", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int rank
    {
      get
      {
        return this._rank;
      }
      set
      {
        this._rank = value;
      }
    }
    
    /// <summary>
    /// 玩家信息
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="ranker", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public PBRanker ranker
    {
      get
      {
        return this._ranker;
      }
      set
      {
        this._ranker = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
