/*
 * Protobuf-net contract for S2CEventRankReward, an item of S2CEventRewards.rankRewards. It holds a
 * ranking_range string, a reward_gift int and a repeated list of PBReward.
 */
namespace net_pb {
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CEventRankReward")]
  public class S2CEventRankReward : IExtensible {
    public S2CEventRankReward() {
    }

    private readonly global::System.Collections.Generic.List<global::net_pb.PBReward> _rewards = new global::System.Collections.Generic.List<global::net_pb.PBReward>();
    /// <summary>
    /// Tag 3 is declared before tags 1 and 2. Protobuf-net orders fields by tag number, so the
    /// order of declaration has no effect on the encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::net_pb.PBReward> rewards {
      get { return _rewards; }
    }

    /// <summary>
    /// Starts as an empty string, which matches the DefaultValue of "". An unset or empty
    /// ranking_range is therefore not written, and it decodes as empty rather than null.
    /// </summary>
    private string _ranking_range = string.Empty;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ranking_range", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ranking_range {
      get { return _ranking_range; }
      set { _ranking_range = value; }
    }

    private int _reward_gift;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reward_gift", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reward_gift {
      get { return _reward_gift; }
      set { _reward_gift = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
