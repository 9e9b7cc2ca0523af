namespace net_pb
{
  /// <summary>
  /// Client channel ids (GamePlayerConfig.ClientChannel, an int): the App Store build is channel 1 and Google Play channel 2, the channels whose goods ids sit in the Goods_ID_IOS and Goods_ID columns.
  /// </summary>
  public static class ChannelID
  {
    public const int APPSTORE = 1;
    public const int GP = 2;
  }
}
