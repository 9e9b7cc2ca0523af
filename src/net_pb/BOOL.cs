namespace net_pb
{
  /// <summary>
  /// Protocol yes/no values; int constants, as the callers compare them with int fields (S2CBuildingInfo.unlock: 1 unlocked, 0 locked).
  /// </summary>
  public static class BOOL
  {
    public const int NO = 0;
    public const int YES = 1;
  }
}
