/// <summary>
/// 服务器地址: LocalServerIp/LocalPort is the passport server the login starts with,
/// LoginServerIp/LoginServerPort the game server the player logs into (the passport answers which).
/// Filled at start by GameClientConfig.Init from Resources/GameClientConfig.txt.
/// </summary>
public class GameIpConfig
{
    public static string LocalServerIp = string.Empty;
    public static ushort LocalPort = 0;

    public static string LoginServerIp = string.Empty;
    public static ushort LoginServerPort = 0;
}
