namespace net_pb
{
  /// <summary>
  /// Profile types of pirate boosts (PvePirateDetailBoots); the client gives these names no number, so they are fixed here.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBNavyType")]
  public enum PBNavyType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"PBNavyType_ARM", Value=1)]
    PBNavyType_ARM = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"PBNavyType_BUILD", Value=2)]
    PBNavyType_BUILD = 2
  }
}
