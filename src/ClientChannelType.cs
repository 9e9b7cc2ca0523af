/// <summary>
/// Channels (GamePlayerConfig.ClientChannel) whose pay list the SDK requests on entering the game.
/// Their numbers follow those of ChannelType, ClientChannel and EChannel (1-9).
/// </summary>
public enum ClientChannelType
{
    QQ = 10,
    WeiXin = 11
}
