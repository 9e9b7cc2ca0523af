/*
 * Carries a city defence snapshot for one role: the current and maximum defence value, a state
 * code with its start, duration and end times, a last consumption time, a consumption speed and a
 * cooldown. Every field is optional with default 0 and is stored verbatim. The class derives
 * nothing, so relations such as end equal to start plus duration, or value within limit, are
 * neither computed nor checked here.
 */
namespace net_pb {
  using ProtoBuf;
  using System;
  
  
  /// <summary>
  /// 城防信息
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name="PBCityDefence")]
  [global::System.Serializable]
  public class PBCityDefence : global::ProtoBuf.IExtensible {
    
    /// <summary>
    /// Field 1 as an int64 varint; a negative id would take ten bytes on the wire.
    /// </summary>
    private long _roleId;
    
    /// <summary>
    /// The setter stores any int, including values above defenceLimit or below 0; no clamping
    /// happens in this class.
    /// </summary>
    private int _defenceValue;
    
    private int _defenceLimit;
    
    /// <summary>
    /// The state code is an opaque int here; no enum constrains it, so any value round-trips.
    /// </summary>
    private int _defenceState;
    
    /// <summary>
    /// The three state times are independent fields. For example, start 1000, keep 300 and end 1300
    /// are each encoded separately, and changing one does not update the others.
    /// </summary>
    private int _stateStartTime;
    
    private int _stateKeepTime;
    
    private int _stateEndTime;
    
    private int _lastCostTime;
    
    /// <summary>
    /// This is the only non-integer field and the only one marked FixedSize. It travels as a 4-byte
    /// fixed32 value regardless of magnitude, whereas the int fields use varints.
    /// </summary>
    private float _stateSpeed;
    
    /// <summary>
    /// Because the default of 0 is omitted on serialization, a receiver cannot tell an explicit 0
    /// cooldown from an absent field.
    /// </summary>
    private int _encroachingCD;
    
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// 角色Id
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired=false, Name="roleId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(long))]
    public long roleId
    {
      get
      {
        return this._roleId;
      }
      set
      {
        this._roleId = value;
      }
    }
    
    /// <summary>
    /// 防御值
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="defenceValue", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int defenceValue
    {
      get
      {
        return this._defenceValue;
      }
      set
      {
        this._defenceValue = value;
      }
    }
    
    /// <summary>
    /// 防御值上限
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="defenceLimit", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int defenceLimit
    {
      get
      {
        return this._defenceLimit;
      }
      set
      {
        this._defenceLimit = value;
      }
    }
    
    /// <summary>
    /// 城防状态
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired=false, Name="defenceState", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int defenceState
    {
      get
      {
        return this._defenceState;
      }
      set
      {
        this._defenceState = value;
      }
    }
    
    /// <summary>
    /// 状态开始时间
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired=false, Name="stateStartTime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int stateStartTime
    {
      get
      {
        return this._stateStartTime;
      }
      set
      {
        this._stateStartTime = value;
      }
    }
    
    /// <summary>
    /// 状态持续时间
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired=false, Name="stateKeepTime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int stateKeepTime
    {
      get
      {
        return this._stateKeepTime;
      }
      set
      {
        this._stateKeepTime = value;
      }
    }
    
    /// <summary>
    /// 状态结束时间
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired=false, Name="stateEndTime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int stateEndTime
    {
      get
      {
        return this._stateEndTime;
      }
      set
      {
        this._stateEndTime = value;
      }
    }
    
    /// <summary>
    /// 上次消耗时间
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired=false, Name="lastCostTime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int lastCostTime
    {
      get
      {
        return this._lastCostTime;
      }
      set
      {
        this._lastCostTime = value;
      }
    }
    
    /// <summary>
    /// 消耗速度
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired=false, Name="stateSpeed", DataFormat=global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValueAttribute(default(float))]
    public float stateSpeed
    {
      get
      {
        return this._stateSpeed;
      }
      set
      {
        this._stateSpeed = value;
      }
    }
    
    /// <summary>
    /// 侵占CD
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired=false, Name="encroachingCD", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValueAttribute(default(int))]
    public int encroachingCD
    {
      get
      {
        return this._encroachingCD;
      }
      set
      {
        this._encroachingCD = value;
      }
    }

    /// <summary>
    /// Gives protobuf-net the store for fields this contract does not map, so they survive a round
    /// trip; it returns null when empty and createIfMissing is false.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
