/*
 * Describes a watched troop as an optional S2CAirCraftCarrierMini plus a list of S2CGridWarShip
 * entries. Instances travel nested as S2CWatchHint.troopInfo.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWatchTroop")]
  public partial class S2CWatchTroop : global::ProtoBuf.IExtensible
  {
    private S2CAirCraftCarrierMini _airCraft = null;
    /// <summary>
    /// airCraft stays null when tag 1 is absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"airCraft", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CAirCraftCarrierMini airCraft
    {
      get { return _airCraft; }
      set { _airCraft = value; }
    }

    private readonly global::System.Collections.Generic.List<S2CGridWarShip> _typeTroop = new global::System.Collections.Generic.List<S2CGridWarShip>();
    /// <summary>
    /// typeTroop holds S2CGridWarShip items, the same element type as S2CWarShipFormation.ship, not
    /// S2CTypeTroop. Decoding appends them in wire order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"typeTroop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CGridWarShip> typeTroop
    {
      get { return _typeTroop; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
