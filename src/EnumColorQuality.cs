/// <summary>
/// 航母品质颜色（从1开始）
/// </summary>
public enum EnumColorQuality
{
	COLOR_WHITE = 1,
	COLOR_GREEN,
	COLOR_BLUE,
	COLOR_PURPLE,
	COLOR_ORANGE,
	COLOR_RED,
}
