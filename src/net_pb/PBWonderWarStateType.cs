namespace net_pb
{
  /// <summary>
  /// War state of a wonder (S2CWonderWar.waring_state): MiracleMgr treats 1 as no fight, 2 as the matched attacker and defender waiting, 3 as the result.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBWonderWarStateType")]
  public enum PBWonderWarStateType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"WST_MATCHING", Value=2)]
    WST_MATCHING = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"WST_END", Value=3)]
    WST_END = 3
  }
}
