/*
 * Protobuf-net contract for S2CRanking, which pairs a required dataType int with one optional
 * PBRanker.
 */
namespace net_pb {
  using System;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CRanking")]
  public class S2CRanking : IExtensible {
    public S2CRanking() {
    }

    private int _dataType;
    /// <summary>
    /// Required, so dataType is encoded even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dataType {
      get { return _dataType; }
      set { _dataType = value; }
    }

    /// <summary>
    /// A single nested PBRanker, not a list. It is null when field 2 is absent, so readers must
    /// check it before use.
    /// </summary>
    private global::net_pb.PBRanker _ranker;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ranker", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::net_pb.PBRanker ranker {
      get { return _ranker; }
      set { _ranker = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
