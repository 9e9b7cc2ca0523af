namespace net_pb
{
  /// <summary>
  /// Profile ids of pirate building boosts (PvePirateDetailBoots); the client gives these names no number, so they are fixed here.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBNavyBoost")]
  public enum PBNavyBoost
  {
    [global::ProtoBuf.ProtoEnum(Name=@"NAVY_BUILD_DAMAGE", Value=1)]
    NAVY_BUILD_DAMAGE = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"NAVY_BUILD_HP", Value=2)]
    NAVY_BUILD_HP = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"NAVY_BUILD_T_DAMAGE", Value=3)]
    NAVY_BUILD_T_DAMAGE = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"NAVY_BUILD_T_DEF", Value=4)]
    NAVY_BUILD_T_DEF = 4
  }
}
