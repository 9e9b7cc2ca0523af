/*
 * Protobuf-net contract for S2CEventRankingShow. It has the same required eventId and PBRanker
 * list as S2CEventRanking, plus two optional ints, selfRank and rankInranking.
 */
namespace net_pb {
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CEventRankingShow")]
  public class S2CEventRankingShow : IExtensible {
    public S2CEventRankingShow() {
    }

    private int _eventId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int eventId {
      get { return _eventId; }
      set { _eventId = value; }
    }

    private readonly global::System.Collections.Generic.List<global::net_pb.PBRanker> _ranking = new global::System.Collections.Generic.List<global::net_pb.PBRanker>();
    /// <summary>
    /// This is field 2, and selfRank and rankInranking take 3 and 4. Changing any of these numbers
    /// breaks compatibility with peers that use the current numbers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::net_pb.PBRanker> ranking {
      get { return _ranking; }
    }

    private int _selfRank;
    /// <summary>
    /// Left off the wire when 0 because of its DefaultValue. A receiver sees 0 both when the sender
    /// set 0 and when it sent nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"selfRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int selfRank {
      get { return _selfRank; }
      set { _selfRank = value; }
    }

    private int _rankInranking;
    /// <summary>
    /// Follows the same rule as selfRank: 0 is the default and is not encoded.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rankInranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rankInranking {
      get { return _rankInranking; }
      set { _rankInranking = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
