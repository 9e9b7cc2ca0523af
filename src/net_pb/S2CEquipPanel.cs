/*
 * Protobuf-net contract for S2CEquipPanel, one entry of the equipPanel list in S2CRoleEquip. It
 * pairs a required id and a required isUse flag with a repeated list of PBIntKeyValue items.
 */
namespace net_pb {
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CEquipPanel")]
  public class S2CEquipPanel : IExtensible {
    public S2CEquipPanel() {
    }

    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id; }
      set { _id = value; }
    }

    private bool _isUse;
    /// <summary>
    /// Required, so false is still written as a varint 0 rather than left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isUse", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isUse {
      get { return _isUse; }
      set { _isUse = value; }
    }

    /// <summary>
    /// The list instance never changes. Decoding appends PBIntKeyValue items to it, so merging a
    /// second message into the same instance puts the new items after the existing ones.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::net_pb.PBIntKeyValue> _equip = new global::System.Collections.Generic.List<global::net_pb.PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(3, Name=@"equip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::net_pb.PBIntKeyValue> equip {
      get { return _equip; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
