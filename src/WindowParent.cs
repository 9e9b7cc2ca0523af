/// <summary>
/// WorldUIMain.CloseUIWindow 的关闭方式：0 播关闭动画
/// </summary>
public static class WindowParent
{
    public const int Casual = 0;
}
