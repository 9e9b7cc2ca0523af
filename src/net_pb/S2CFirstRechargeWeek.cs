/*
 * Carries isCurrentShow as an int at tag 1 and a repeated list of PBReward submessages at tag 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CFirstRechargeWeek")]
  public partial class S2CFirstRechargeWeek : global::ProtoBuf.IExtensible
  {
    public S2CFirstRechargeWeek() {}

    /// <summary>
    /// Declared as an int, not a bool, so any nonzero value is sent as it is. 0 is omitted and
    /// reads back as 0.
    /// </summary>
    private int _isCurrentShow;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"isCurrentShow", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int isCurrentShow
    {
      get { return _isCurrentShow; }
      set { _isCurrentShow = value; }
    }
  
    /// <summary>
    /// Each PBReward is written as a length-delimited submessage under tag 2, and their order is
    /// kept. An empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBReward> _reward = new global::System.Collections.Generic.List<PBReward>();
    [global::ProtoBuf.ProtoMember(2, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBReward> reward
    {
      get { return _reward; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
