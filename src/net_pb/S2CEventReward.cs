/*
 * Protobuf-net contract for S2CEventReward, one element of S2CEventRewards.rewards. Its
 * target_level, target_point, target_reward and alliance_gift fields are all optional.
 */
namespace net_pb {
  using System;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CEventReward")]
  public class S2CEventReward : IExtensible {
    private int _target_level;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"target_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int target_level {
      get { return _target_level; }
      set { _target_level = value; }
    }

    private long _target_point;
    /// <summary>
    /// A long varint, so values beyond the int range, such as 5000000000, decode without overflow.
    /// A value of 0 is left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"target_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long target_point {
      get { return _target_point; }
      set { _target_point = value; }
    }

    /// <summary>
    /// A nested PBReward that stays null unless the message contains field 3, so code that reads
    /// target_reward must handle null.
    /// </summary>
    private global::net_pb.PBReward _target_reward;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"target_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::net_pb.PBReward target_reward {
      get { return _target_reward; }
      set { _target_reward = value; }
    }

    /// <summary>
    /// Optional int with a default of 0. As with the other scalars here, a zero value is dropped
    /// when encoding, so absent and 0 look the same to the reader.
    /// </summary>
    private int _alliance_gift;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"alliance_gift", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int alliance_gift {
      get { return _alliance_gift; }
      set { _alliance_gift = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
