namespace net_pb
{
  /// <summary>
  /// Keys of the role data the server sends (Game.RoleData, keyed by int, so int constants); the client gives these no number, so they are fixed here beside RoleDataType.
  /// </summary>
  public static class RoleDataIndex
  {
    public const int SERIES_LOGIN_DAY = 306;
    public const int StroeonState = 307;
  }
}
