/// <summary>
/// 运行环境 values of GamePlayerConfig.ClientEnvironment.
/// </summary>
public class ClientEnvironment
{
    public const int DEV = (int)GamePlayerConfig.EClientEnvironment.EDevelop;
}
