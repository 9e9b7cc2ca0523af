/*
 * Carries one legion boss record between client and server as a protobuf-net message of five
 * numeric fields, each bound to a fixed field number, plus a store for fields this contract does
 * not map. The serializer reads and writes through the public properties. Nothing here checks or
 * relates the values, so any bounds on them are applied outside this class.
 */
namespace net_pb {
  using ProtoBuf;
  using System;
  
  
  /// <summary>
  /// 军团boss信息
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PBAllianceBossInfo")]
  [global::System.Serializable]
  public class PBAllianceBossInfo : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// Written as field 1 in plain int64 varint form. Because the property is optional with a
    /// default of 0, a zero id is left out of the payload, and a message without field 1 leaves
    /// this at 0.
    /// </summary>
    private long _allianceId;
    
    private int _bossId;
    
    private int _partId;
    
    private int _pass;
    
    /// <summary>
    /// Stored exactly as received; the class keeps no link between this count and pass.
    /// </summary>
    private int _weekKillNum;
    
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// 联盟Id
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="allianceId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(long))]
    public long allianceId
    {
      get
      {
        return this._allianceId;
      }
      set
      {
        this._allianceId = value;
      }
    }
    
    /// <summary>
    /// bossId
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="bossId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int bossId
    {
      get
      {
        return this._bossId;
      }
      set
      {
        this._bossId = value;
      }
    }
    
    /// <summary>
    /// boss部件Id
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="partId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int partId
    {
      get
      {
        return this._partId;
      }
      set
      {
        this._partId = value;
      }
    }
    
    /// <summary>
    /// boss通关次数
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired=false, Name="pass", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int pass
    {
      get
      {
        return this._pass;
      }
      set
      {
        this._pass = value;
      }
    }
    
    /// <summary>
    /// 本周单个玩家击杀boss次数
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired=false, Name="weekKillNum", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int weekKillNum
    {
      get
      {
        return this._weekKillNum;
      }
      set
      {
        this._weekKillNum = value;
      }
    }

    /// <summary>
    /// Explicit IExtensible member that protobuf-net uses to keep fields whose numbers this
    /// contract does not map, so they are written back when the object is serialized again. With
    /// createIfMissing false it can return null when nothing was stored.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
