/*
 * Protobuf-net contract for S2CEventRanking: a required eventId followed by a repeated list of
 * PBRanker entries.
 */
namespace net_pb {
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CEventRanking")]
  public class S2CEventRanking : IExtensible {
    public S2CEventRanking() {
    }

    private int _eventId;
    /// <summary>
    /// Required, so it is written even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int eventId {
      get { return _eventId; }
      set { _eventId = value; }
    }

    /// <summary>
    /// Entries are appended in wire order, so the list keeps the order the sender wrote them in.
    /// Each element is encoded as its own length-prefixed field 2 record.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::net_pb.PBRanker> _ranking = new global::System.Collections.Generic.List<global::net_pb.PBRanker>();
    [global::ProtoBuf.ProtoMember(2, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::net_pb.PBRanker> ranking {
      get { return _ranking; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
