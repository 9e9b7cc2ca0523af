/*
 * Protobuf-net contract for S2CEventRewards, which groups two repeated nested lists:
 * S2CEventReward items in rewards and S2CEventRankReward items in rankRewards. Both lists exist
 * from construction, so callers do not create them.
 */
namespace net_pb {
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CEventRewards")]
  public class S2CEventRewards : IExtensible {
    public S2CEventRewards() {
    }

    /// <summary>
    /// Field 1. Each S2CEventReward is decoded into a new instance and appended.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::net_pb.S2CEventReward> _rewards = new global::System.Collections.Generic.List<global::net_pb.S2CEventReward>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::net_pb.S2CEventReward> rewards {
      get { return _rewards; }
    }

    /// <summary>
    /// Field 2. When merging into an existing instance, new items are added after the current ones
    /// rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::net_pb.S2CEventRankReward> _rankRewards = new global::System.Collections.Generic.List<global::net_pb.S2CEventRankReward>();
    [global::ProtoBuf.ProtoMember(2, Name=@"rankRewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::net_pb.S2CEventRankReward> rankRewards {
      get { return _rankRewards; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
