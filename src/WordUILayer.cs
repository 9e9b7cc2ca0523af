/// <summary>
/// 关闭窗口的方式（WorldUIMain.CloseUIWindow：0带关闭动画）
/// </summary>
public static class WordUILayer
{
	public const int BOTTOM_LAYER = 1;
}
