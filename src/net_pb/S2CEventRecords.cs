/*
 * Protobuf-net contract for S2CEventRecords: an optional activityType and a repeated list of
 * S2CEventRecord messages, each decoded as a nested message.
 */
namespace net_pb {
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CEventRecords")]
  public class S2CEventRecords : IExtensible {
    public S2CEventRecords() {
    }

    private int _activityType;
    /// <summary>
    /// Optional here, although each nested S2CEventRecord carries its own required activity_type. A
    /// value of 0 is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"activityType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int activityType {
      get { return _activityType; }
      set { _activityType = value; }
    }

    /// <summary>
    /// Each S2CEventRecord is written as a separate length-prefixed field 2 entry. An empty list
    /// produces no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::net_pb.S2CEventRecord> _record = new global::System.Collections.Generic.List<global::net_pb.S2CEventRecord>();
    [global::ProtoBuf.ProtoMember(2, Name=@"record", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::net_pb.S2CEventRecord> record {
      get { return _record; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
