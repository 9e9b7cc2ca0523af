/*
 * Protobuf-net contract for S2CGotChargeReward. It holds optional gold and box_type ints, a
 * repeated PBReward list, a goodsid string, a long mailId, and the ints goodsStartTime,
 * goodsEndTime, goodsChannel and goodsOs. Every scalar is optional with a zero or empty default,
 * so only values that differ from those defaults reach the wire.
 */
namespace net_pb {
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CGotChargeReward")]
  public class S2CGotChargeReward : IExtensible {
    private int _gold;
    /// <summary>
    /// Encoded as a varint when it is not zero. For example, 100 takes one value byte and 1000
    /// takes two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gold {
      get { return _gold; }
      set { _gold = value; }
    }

    private int _box_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"box_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int box_type {
      get { return _box_type; }
      set { _box_type = value; }
    }

    /// <summary>
    /// Field 3, a get-only list of PBReward. Rewards are added to it rather than assigned, and
    /// decoding appends them in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::net_pb.PBReward> _rewards = new global::System.Collections.Generic.List<global::net_pb.PBReward>();
    [global::ProtoBuf.ProtoMember(3, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::net_pb.PBReward> rewards {
      get { return _rewards; }
    }

    /// <summary>
    /// Empty by default and left out when empty, so a missing goodsid reads back as "" rather than
    /// null.
    /// </summary>
    private string _goodsid = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"goodsid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string goodsid {
      get { return _goodsid; }
      set { _goodsid = value; }
    }

    /// <summary>
    /// Stored as a long, and a zero mailId is not written.
    /// </summary>
    private long _mailId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"mailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long mailId {
      get { return _mailId; }
      set { _mailId = value; }
    }

    /// <summary>
    /// goodsStartTime and goodsEndTime are independent ints carried as received. This class does no
    /// conversion or comparison between them.
    /// </summary>
    private int _goodsStartTime;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"goodsStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int goodsStartTime {
      get { return _goodsStartTime; }
      set { _goodsStartTime = value; }
    }

    private int _goodsEndTime;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"goodsEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int goodsEndTime {
      get { return _goodsEndTime; }
      set { _goodsEndTime = value; }
    }

    /// <summary>
    /// goodsChannel and goodsOs follow the same optional-int rule: zero is left out, and a negative
    /// value costs ten bytes as a sign-extended varint.
    /// </summary>
    private int _goodsChannel;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"goodsChannel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int goodsChannel {
      get { return _goodsChannel; }
      set { _goodsChannel = value; }
    }

    private int _goodsOs;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"goodsOs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int goodsOs {
      get { return _goodsOs; }
      set { _goodsOs = value; }
    }
    /// <summary>
    /// Backing store for unrecognized fields. It is filled through the IExtensible method below, so
    /// a decode and re-encode keeps those fields.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
