/// <summary>
/// How WorldUIMain.CloseUIWindow closes the open window: 0 with its closing tween, any other type
/// at once, as the build requirement window is closed.
/// </summary>
public static class E_WindowsType
{
	public const int E_WT_BuildRequirement = 1;
}
