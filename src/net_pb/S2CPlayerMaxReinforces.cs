/*
 * Holds a 64-bit roldId and a list of S2CGridWarShip entries, each carrying num, gridId and
 * warShipId.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CPlayerMaxReinforces")]
  public partial class S2CPlayerMaxReinforces : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The Name setting keeps roldId as the field name too; decoding matches on tag 1, not on the
    /// name.
    /// </summary>
    private long _roldId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long roldId
    {
      get { return _roldId; }
      set { _roldId = value; }
    }

    /// <summary>
    /// Readonly list appended during decode; gridId values may repeat, as nothing here checks
    /// uniqueness.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CGridWarShip> _grids = new global::System.Collections.Generic.List<S2CGridWarShip>();
    [global::ProtoBuf.ProtoMember(2, Name=@"grids", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CGridWarShip> grids
    {
      get { return _grids; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
