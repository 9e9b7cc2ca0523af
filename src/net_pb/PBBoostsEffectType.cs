namespace net_pb
{
  /// <summary>
  /// Boost effect types; type 55 is the one the city info reads.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBBoostsEffectType")]
  public enum PBBoostsEffectType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"E_BOOSTS_EFFECT_TYPE_55", Value=55)]
    E_BOOSTS_EFFECT_TYPE_55 = 55
  }
}
