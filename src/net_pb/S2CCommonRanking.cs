/*
 * Protobuf-net contract for the S2CCommonRanking message. It holds an eventId that is written in
 * every encoding, optional selfRank, selfData and selfAlliancePoint fields, and a repeated ranking
 * list of PBRanker entries. The serializer fills an instance through the property setters and by
 * adding to the ranking list, and it keeps unrecognized fields in the extension object.
 */
namespace net_pb {
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CCommonRanking")]
  public class S2CCommonRanking : IExtensible {
    public S2CCommonRanking() {
    }

    private int _eventId;
    /// <summary>
    /// IsRequired makes protobuf-net write this field even when it is 0, so a zero eventId still
    /// appears on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int eventId {
      get { return _eventId; }
      set { _eventId = value; }
    }

    private int _selfRank;
    /// <summary>
    /// Optional with a default of 0, so a selfRank of 0 is not written and a receiver cannot tell 0
    /// from an absent field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"selfRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int selfRank {
      get { return _selfRank; }
      set { _selfRank = value; }
    }

    private global::net_pb.PBRanker _selfData;
    /// <summary>
    /// Null when field 3 is absent, so check it before reading it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"selfData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::net_pb.PBRanker selfData {
      get { return _selfData; }
      set { _selfData = value; }
    }

    /// <summary>
    /// Get-only and created once. The serializer adds decoded entries to this list, so callers fill
    /// it with Add, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::net_pb.PBRanker> _ranking = new global::System.Collections.Generic.List<global::net_pb.PBRanker>();
    [global::ProtoBuf.ProtoMember(4, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::net_pb.PBRanker> ranking {
      get { return _ranking; }
    }

    private int _selfAlliancePoint;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"selfAlliancePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int selfAlliancePoint {
      get { return _selfAlliancePoint; }
      set { _selfAlliancePoint = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
