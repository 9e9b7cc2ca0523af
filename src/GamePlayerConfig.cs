using System.Collections.Generic;

/// <summary>
/// 客户端配置: channel, platform, environment, version and debug switches of this build. Filled
/// at start by GameClientConfig.Init from Resources/GameClientConfig.txt.
/// </summary>
public class GamePlayerConfig
{
    public enum EClientEnvironment
    {
        EDevelop = 0,       //开发
        ETest = 1,          //测试
        EProduction = 2,    //正式
    }

    public enum GamePlayerConfigEnum
    {
        DefultEnum = 0,     //客户端控制
        OpenFunction = 1,   //通过配置控制
    }

    public static int ClientEnvironment = (int)EClientEnvironment.EDevelop;
    public static int ClientChannel = 0;
    public static int Platform = -1;
    public static string ClientVersion = string.Empty;

    public static int MyDebug = 1;
    public static int DebuggerId = 0;

    public static int Guide = 0;
    public static int IsLoginPassport = 0;
    public static int ExploreNetConnection = 0;

    public static string CitySceneName = string.Empty;

    private static Dictionary<string, string> _Values = new Dictionary<string, string>();

    public static void SetValue(string name, string value)
    {
        _Values[name] = value;
    }

    /// <summary>
    /// 命名配置 (e.g. "TestLogin"): 0 when the setting is missing or not a number.
    /// </summary>
    public int GetInteger(string name)
    {
        string value;
        int result = 0;
        if (_Values.TryGetValue(name, out value))
        {
            int.TryParse(value, out result);
        }
        return result;
    }
}
