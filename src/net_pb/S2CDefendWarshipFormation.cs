/*
 * Combines a roleId with nested S2CWarShipFormation, S2CAirCraftCarrierMini and PBPoint messages,
 * a repeated PBIntKeyValue list and two int capacities. The three nested messages default to null
 * and are left off the wire when null, so a decoded instance may lack any of them, while the list
 * is never null.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CDefendWarshipFormation")]
  public partial class S2CDefendWarshipFormation : global::ProtoBuf.IExtensible
  {
    private long _roleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }

    /// <summary>
    /// Null unless tag 2 is present; when set it is written as a length-delimited block holding the
    /// whole nested formation.
    /// </summary>
    private S2CWarShipFormation _defendWarShipFormation = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"defendWarShipFormation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CWarShipFormation defendWarShipFormation
    {
      get { return _defendWarShipFormation; }
      set { _defendWarShipFormation = value; }
    }

    /// <summary>
    /// prepare and prepareCapacity are separate fields; nothing here checks that the list's count
    /// stays within that capacity.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _prepare = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(3, Name=@"prepare", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> prepare
    {
      get { return _prepare; }
    }

    /// <summary>
    /// Tag 4 nested message; null when absent, so callers that dereference it need a null check
    /// first.
    /// </summary>
    private S2CAirCraftCarrierMini _aircraftCarrier = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"aircraftCarrier", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CAirCraftCarrierMini aircraftCarrier
    {
      get { return _aircraftCarrier; }
      set { _aircraftCarrier = value; }
    }

    private int _prepareCapacity;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"prepareCapacity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int prepareCapacity
    {
      get { return _prepareCapacity; }
      set { _prepareCapacity = value; }
    }

    /// <summary>
    /// Null when tag 6 is absent; independent of the other nested messages, any of which may be
    /// missing on its own.
    /// </summary>
    private PBPoint _defendPoint = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"defendPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint defendPoint
    {
      get { return _defendPoint; }
      set { _defendPoint = value; }
    }

    /// <summary>
    /// Varint at tag 7; 0 is omitted on write and is also what an absent field decodes to.
    /// </summary>
    private int _reinforceCapacity;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"reinforceCapacity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reinforceCapacity
    {
      get { return _reinforceCapacity; }
      set { _reinforceCapacity = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
