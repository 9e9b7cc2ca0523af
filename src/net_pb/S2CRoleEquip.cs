/*
 * Protobuf-net contract for S2CRoleEquip: a repeated list of S2CEquipPanel messages and an
 * optional PBInts openGrid.
 */
namespace net_pb {
  using System;
  using System.Collections.Generic;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CRoleEquip")]
  public class S2CRoleEquip : IExtensible {
    public S2CRoleEquip() {
    }

    /// <summary>
    /// Each S2CEquipPanel element is a nested message with its own required id and isUse, which are
    /// written even when they are 0 or false.
    /// </summary>
    private readonly global::System.Collections.Generic.List<global::net_pb.S2CEquipPanel> _equipPanel = new global::System.Collections.Generic.List<global::net_pb.S2CEquipPanel>();
    [global::ProtoBuf.ProtoMember(1, Name=@"equipPanel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<global::net_pb.S2CEquipPanel> equipPanel {
      get { return _equipPanel; }
    }

    /// <summary>
    /// Null unless field 2 was present, and a null openGrid is not written.
    /// </summary>
    private global::net_pb.PBInts _openGrid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"openGrid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::net_pb.PBInts openGrid {
      get { return _openGrid; }
      set { _openGrid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
