/*
 * Protobuf-net contract for S2CWishInfo, one element of S2CRoleWish.info. It holds required mode,
 * location and boxType ints, an optional PBReward and a required box_not_receive flag.
 */
namespace net_pb {
  using System;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWishInfo")]
  public class S2CWishInfo : IExtensible {
    public S2CWishInfo() {
    }

    private int _mode;
    /// <summary>
    /// mode, location and boxType are all required, so each is written even when it is 0. This
    /// differs from the optional fields of the same names in S2CWishBoxReward.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mode {
      get { return _mode; }
      set { _mode = value; }
    }

    private int _location;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"location", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int location {
      get { return _location; }
      set { _location = value; }
    }

    private int _boxType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"boxType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int boxType {
      get { return _boxType; }
      set { _boxType = value; }
    }

    /// <summary>
    /// The only optional field here. It is null when absent, so a reader must null-check reward.
    /// </summary>
    private global::net_pb.PBReward _reward;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::net_pb.PBReward reward {
      get { return _reward; }
      set { _reward = value; }
    }

    private bool _box_not_receive;
    /// <summary>
    /// Required bool at tag 5, after the optional reward at tag 4. A value of false is still
    /// encoded.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"box_not_receive", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool box_not_receive {
      get { return _box_not_receive; }
      set { _box_not_receive = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
