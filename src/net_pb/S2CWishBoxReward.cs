/*
 * Protobuf-net contract for S2CWishBoxReward: a required isAll flag, optional location, mode and
 * boxType ints, and a repeated PBReward list. S2CWishInfo has required fields with the same names,
 * but here they are optional and dropped when 0.
 */
namespace net_pb {
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWishBoxReward")]
  public class S2CWishBoxReward : IExtensible {
    public S2CWishBoxReward() {
    }

    private bool _isAll;
    /// <summary>
    /// Required bool, written as a varint 1 or 0 in every encoding, including false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isAll", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isAll {
      get { return _isAll; }
      set { _isAll = value; }
    }

    private int _location;
    /// <summary>
    /// Optional, so a location of 0 is not written and decodes as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"location", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int location {
      get { return _location; }
      set { _location = value; }
    }

    /// <summary>
    /// Field 3, between location and mode. The list instance is fixed and grows only as PBReward
    /// items are added.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::net_pb.PBReward> _rewards = new global::System.Collections.Generic.List<global::net_pb.PBReward>();
    [global::ProtoBuf.ProtoMember(3, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::net_pb.PBReward> rewards {
      get { return _rewards; }
    }

    private int _mode;
    /// <summary>
    /// Optional int at tag 4, left out when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mode {
      get { return _mode; }
      set { _mode = value; }
    }

    /// <summary>
    /// Field 5, which like mode is left out when it is 0.
    /// </summary>
    private int _boxType;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"boxType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int boxType {
      get { return _boxType; }
      set { _boxType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
