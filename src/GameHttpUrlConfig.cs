/// <summary>
/// HTTP地址: log, charge, server state and version addresses for each environment (develop,
/// test, production). Filled at start by GameClientConfig.Init from Resources/GameClientConfig.txt.
/// </summary>
public class GameHttpUrlConfig
{
    /// <summary>
    /// Every field starts as an empty string, not null, so reading a field before it is filled
    /// gives an empty string.
    /// </summary>
    public static string LogUrl = string.Empty;
    /// <summary>
    /// Each address comes in three variants: a base field plus Develop and Test fields. The loader
    /// fills them, and the caller chooses a variant by environment.
    /// </summary>
    public static string LogUrlDevelop = string.Empty;
    public static string LogUrlTest = string.Empty;

    public static string LogPlayerUrl = string.Empty;
    public static string LogPlayerUrlDevelop = string.Empty;
    public static string LogPlayerUrlTest = string.Empty;

    public static string LogHomeUrl = string.Empty;
    public static string LogHomeUrlDevelop = string.Empty;
    public static string LogHomeUrlTest = string.Empty;

    public static string DownloadXmlUrl = string.Empty;
    public static string DownloadXmlUrlDevelop = string.Empty;
    public static string DownloadXmlUrlTest = string.Empty;

    public static string ServerStateXmlUrl = string.Empty;
    public static string ServerStateXmlUrlDevelop = string.Empty;
    public static string ServerStateXmlUrlTest = string.Empty;

    public static string ChargeUrl = string.Empty;
    public static string ChargeUrlDevelop = string.Empty;
    public static string ChargeUrlTest = string.Empty;

    /// <summary>
    /// ExploreUrl and GetMyIPUrl have no Develop or Test variants; each exists as a single address.
    /// </summary>
    public static string ExploreUrl = string.Empty;
    public static string GetMyIPUrl = string.Empty;
}
