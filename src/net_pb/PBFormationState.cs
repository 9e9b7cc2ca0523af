namespace net_pb
{
  /// <summary>
  /// States of a formation's march (S2CWarShipFormation.state) that the wonder handler checks; the client gives these names no number, so they are fixed here.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBFormationState")]
  public enum PBFormationState
  {
    [global::ProtoBuf.ProtoEnum(Name=@"REST", Value=1)]
    REST = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"TROOP_MOVING_ON_WONDER", Value=9)]
    TROOP_MOVING_ON_WONDER = 9
  }
}
