/// <summary>
/// 关闭窗口的方式（WorldUIMain.CloseUIWindow：0带关闭动画，其余立即关闭）
/// </summary>
public static class WinID
{
	/// <summary>
	/// Values 1 and 2; a new entry needs an unused number.
	/// </summary>
	public const int QuestWin = 1;
	public const int ShipFactoryUIVo = 2;
}
