/// <summary>
/// 打开窗口的层（WorldUIMain.OpenUIWindowBase的dethOrZ）
/// </summary>
public static class UI_ID
{
	public const int CenterCity = 0;
}
