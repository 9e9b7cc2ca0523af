/// <summary>
/// 自动防守按钮
/// AutoDefence is the switch's on state 1, as DockAlertLayOut.ClickBtn2 sends it (0 off).
/// </summary>
public enum eAutoDefenceBtn
{
	AutoDefence = 1,
}
