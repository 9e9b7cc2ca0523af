namespace net_pb
{
  /// <summary>
  /// Alliance operations sent as C2SAllianceOperate.opt_type; the client gives these two no number, so they are fixed here apart from the numbers it sends directly.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ALLIANCE_OPERATE")]
  public enum ALLIANCE_OPERATE
  {
    [global::ProtoBuf.ProtoEnum(Name=@"LEAVE_ALLIANCE", Value=31)]
    LEAVE_ALLIANCE = 31,
    [global::ProtoBuf.ProtoEnum(Name=@"DISMISS_ALLIANCE", Value=32)]
    DISMISS_ALLIANCE = 32
  }
}
