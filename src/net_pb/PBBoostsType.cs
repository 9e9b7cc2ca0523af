namespace net_pb
{
  /// <summary>
  /// Boost groups of PBBoostsCount.type, one per RoleBoostsMgr table (S2CBoostsCount); the client gives these names no number, so they are fixed here in the order the handler lists them.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBBoostsType")]
  public enum PBBoostsType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"HERO", Value=1)]
    HERO = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"BEAUTY", Value=2)]
    BEAUTY = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"EQUIP", Value=3)]
    EQUIP = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"COMMON", Value=4)]
    COMMON = 4,
    [global::ProtoBuf.ProtoEnum(Name=@"ALLIANCE", Value=5)]
    ALLIANCE = 5
  }
}
