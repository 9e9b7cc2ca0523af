/// <summary>
/// Store a client channel (GamePlayerConfig.ClientChannel) sells through, as LogManager names it in
/// the pay log: 1 the App Store, 2 Google Play, 3 Google Play of the MMO release (ChannelType),
/// 4 the CN store that pays with Alipay or WeChat, 5 the App Store of the MMO release.
/// </summary>
public enum GameChannelType
{
    GCT_APPLE_STORE = 1,
    GCT_GOOGLE_PLAY = 2,
    GCT_GOOGLE_PLAY_MM0 = 3,
    GCT_WDJ = 4,
    GCT_APPLE_STORE_MM0 = 5
}
