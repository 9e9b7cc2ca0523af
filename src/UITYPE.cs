/// <summary>
/// WorldUIMain.CloseUIWindow 的关闭方式：非 0 直接关闭
/// </summary>
public static class UITYPE
{
    public const int RankingAtiveMyNote = 1;
}
