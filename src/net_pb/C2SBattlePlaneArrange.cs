/*
 * Carries three ints, airCraftCarrierId, gridId and battlePlaneId, as protobuf tags 1 to 3. Each
 * is omitted from the encoding when 0.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SBattlePlaneArrange")]
  public partial class C2SBattlePlaneArrange : global::ProtoBuf.IExtensible
  {
    private int _airCraftCarrierId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"airCraftCarrierId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int airCraftCarrierId
    {
      get { return _airCraftCarrierId; }
      set { _airCraftCarrierId = value; }
    }

    /// <summary>
    /// Because 0 is the default, a gridId of 0 is not transmitted, and the receiver sees the same
    /// value it would for an unset field. The value still decodes correctly, just with no bytes on
    /// the wire.
    /// </summary>
    private int _gridId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gridId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gridId
    {
      get { return _gridId; }
      set { _gridId = value; }
    }

    /// <summary>
    /// battlePlaneId is independent of the other two. All three are plain setters with no range
    /// checks.
    /// </summary>
    private int _battlePlaneId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"battlePlaneId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battlePlaneId
    {
      get { return _battlePlaneId; }
      set { _battlePlaneId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
