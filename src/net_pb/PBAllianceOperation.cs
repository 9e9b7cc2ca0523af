namespace net_pb
{
  /// <summary>
  /// Alliance operations that callers pass to C2SAllianceOperate as an int without a cast, so they are
  /// int constants; the client gives this one no number, so it is fixed here beside ALLIANCE_OPERATE.
  /// </summary>
  public static class PBAllianceOperation
  {
    public const int ALLIANCE_OPERATION_DONATE_BID = 33;
  }
}
