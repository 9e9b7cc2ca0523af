/// <summary>
/// 关闭窗口的方式（WorldUIMain.CloseUIWindow：0带关闭动画，其余立即关闭）
/// </summary>
public static class UI_INDEX
{
	/// <summary>
	/// Distinct values 1 to 3; a new entry needs an unused number.
	/// </summary>
	public const int AIR_CHIP_FORM_INFO_UI = 1;
	public const int ITEM_COMMOM = 2;
	public const int AIR_CHIP_SMOLT_UI = 3;
}
