/// <summary>
/// 按钮配色方案
/// </summary>
public enum ButtonColorSet
{
	CVBase,
}
