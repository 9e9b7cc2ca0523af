/// <summary>
/// 全部出征按钮
/// GoAllOut is the switch's on state 1, as DockAlertLayOut.ClickBtn1 sends it (0 off).
/// </summary>
public enum eGoAllOutBtn
{
	GoAllOut = 1,
}
