/// <summary>
/// Where the build reads its data from. DataLoaderFlag and ResLoaderFlag: 1 reads config tables
/// and resources from Resources/, 0 from the downloaded bundles. IfContainLanguage 1 loads the
/// texts from a separate language bundle. GetLoginServer picks the first (0) or second address of
/// a "a|b" login server pair. GameClientConfig.txt may set each ("GameDataLoaderConfig.X=value").
/// </summary>
public class GameDataLoaderConfig
{
    public static int DataLoaderFlag = 1;
    public static int ResLoaderFlag = 1;
    public static int IfContainLanguage = 0;
    public static int GetLoginServer = 0;
}
