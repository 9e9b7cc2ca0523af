/*
 * Defines two messages for battle challenge times: PBBattleSelectTime wraps a repeated list of
 * PBBattleSelectTimeInfo, and each entry holds one time as a string. The strings are kept as
 * given; nothing here parses, validates or orders them.
 */
namespace net_pb {
  using ProtoBuf;
  using System;
  using System.Collections.Generic;
  
  
  /// <summary>
  /// 战役挑战时间
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PBBattleSelectTimeInfo")]
  [global::System.Serializable]
  public class PBBattleSelectTimeInfo : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// Starts equal to the declared default value, so an entry decoded without field 1 reads the
    /// same as a fresh one, and that default is not written out when serializing.
    /// </summary>
    private string _time = string.Empty;
    
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// 挑战时间
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="time", DataFormat=global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string time
    {
      get
      {
        return this._time;
      }
      set
      {
        this._time = value;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// 每日战役挑战时间
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PBBattleSelectTime")]
  [global::System.Serializable]
  public class PBBattleSelectTime : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// Readonly and created up front: protobuf-net adds decoded entries to this same list through
    /// the getter. Deserializing into an instance that already has entries appends to them, and an
    /// empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBBattleSelectTimeInfo> _times = new global::System.Collections.Generic.List<PBBattleSelectTimeInfo>();
    
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// 挑战时间
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name="times", DataFormat=global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBBattleSelectTimeInfo> times
    {
      get
      {
        return this._times;
      }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
