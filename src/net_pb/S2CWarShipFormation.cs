/*
 * Describes one formation: an id, a list of S2CGridWarShip entries, and three ints named airCraft,
 * state and mark, all optional. It is the element type of S2CRoleWarShipFormation.formation, so
 * each instance travels as a length-delimited entry inside that list.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWarShipFormation")]
  public partial class S2CWarShipFormation : global::ProtoBuf.IExtensible
  {
    private int _formationId;
    /// <summary>
    /// formationId 0 is the default and goes unwritten, so a formation with id 0 cannot be told
    /// apart from one sent without an id.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"formationId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int formationId
    {
      get { return _formationId; }
      set { _formationId = value; }
    }

    private readonly global::System.Collections.Generic.List<S2CGridWarShip> _ship = new global::System.Collections.Generic.List<S2CGridWarShip>();
    /// <summary>
    /// Ships are decoded into this fixed list in wire order. Nothing here limits their count or
    /// rejects duplicates.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"ship", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CGridWarShip> ship
    {
      get { return _ship; }
    }

    private int _airCraft;
    /// <summary>
    /// airCraft is a plain int here, unlike S2CWatchTroop.airCraft, which holds an
    /// S2CAirCraftCarrierMini sub-message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"airCraft", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int airCraft
    {
      get { return _airCraft; }
      set { _airCraft = value; }
    }

    private int _state;
    /// <summary>
    /// state and mark are raw ints that decode as sent with no range check. Zero in either is never
    /// written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }

    private int _mark;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"mark", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mark
    {
      get { return _mark; }
      set { _mark = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
