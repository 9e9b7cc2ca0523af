/*
 * Protobuf-net contract for S2CEventRecord, one element of S2CEventRecords.record. It carries two
 * required ints, an optional event_time string and a repeated PBRanker list.
 */
namespace net_pb {
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CEventRecord")]
  public class S2CEventRecord : IExtensible {
    public S2CEventRecord() {
    }

    private int _activity_type;
    /// <summary>
    /// activity_type and event_type are both required, so each is written even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"activity_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activity_type {
      get { return _activity_type; }
      set { _activity_type = value; }
    }

    private int _event_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"event_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int event_type {
      get { return _event_type; }
      set { _event_type = value; }
    }

    /// <summary>
    /// Carried as a string with no parsing here. An empty value is left out when encoding.
    /// </summary>
    private string _event_time = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"event_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string event_time {
      get { return _event_time; }
      set { _event_time = value; }
    }

    /// <summary>
    /// Each record creates its own list at construction. A record nested in S2CEventRecords fills
    /// this list as its entries are decoded.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::net_pb.PBRanker> _ranking = new global::System.Collections.Generic.List<global::net_pb.PBRanker>();
    [global::ProtoBuf.ProtoMember(4, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::net_pb.PBRanker> ranking {
      get { return _ranking; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
