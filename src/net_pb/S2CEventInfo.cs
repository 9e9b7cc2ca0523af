/*
 * Protobuf-net contract for S2CEventInfo, which has six optional scalar fields. Four are ints:
 * event_id, user_eventdata_id, alliance_eventdata_id and group_id. Two are longs: user_point and
 * alliance_point. No field is required, so every member equal to 0 is left off the wire and reads
 * back as 0.
 */
namespace net_pb {
  using System;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CEventInfo")]
  public class S2CEventInfo : IExtensible {
    private int _event_id;
    /// <summary>
    /// TwosComplement encodes the int as a plain varint. For example, 300 takes two bytes, while a
    /// negative value such as -1 is sign-extended and takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"event_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int event_id {
      get { return _event_id; }
      set { _event_id = value; }
    }

    private int _user_eventdata_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"user_eventdata_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int user_eventdata_id {
      get { return _user_eventdata_id; }
      set { _user_eventdata_id = value; }
    }

    private long _user_point;
    /// <summary>
    /// A long holds values above int.MaxValue (2147483647) without loss. For example, 3000000000
    /// encodes as a five-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"user_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long user_point {
      get { return _user_point; }
      set { _user_point = value; }
    }

    private int _alliance_eventdata_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"alliance_eventdata_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int alliance_eventdata_id {
      get { return _alliance_eventdata_id; }
      set { _alliance_eventdata_id = value; }
    }

    private long _alliance_point;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"alliance_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long alliance_point {
      get { return _alliance_point; }
      set { _alliance_point = value; }
    }

    private int _group_id;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"group_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int group_id {
      get { return _group_id; }
      set { _group_id = value; }
    }
    /// <summary>
    /// Holds wire fields that match no member here, so they survive a decode and re-encode.
    /// GetExtensionObject creates it on demand.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
