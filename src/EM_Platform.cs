/// <summary>
/// GamePlayerConfig.Platform values that are not a store deal type (0 to 2 are, see
/// MonitorSDKManager.GetTypeOfPayment): a PC build, like an unset platform (-1), buys through the
/// game server's test buy (SdkforWin.InitBaseInfo).
/// </summary>
public enum EM_Platform
{
    PC = 3,
}
