/// <summary>
/// Android store platforms, numbered as the client channels (GamePlayerConfig.ClientChannel, see
/// ChannelType): Google is the main Android channel (2) and every channel from it up is an Android
/// store. Amazon is the channel that also pushes PlayMad events and asks for the phone-state
/// permission, i.e. the CN channel that sets PlayMad up (SpecialWarShips_SDK.InitSDKInfo).
/// </summary>
public enum EPlatformType
{
    cEPlatformType_Google = 2,
    cEPlatformType_Android = 3,
    cEPlatformType_Amazon = 4,
}
