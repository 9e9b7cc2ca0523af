/// <summary>
/// How OpenUIWindowBase shows a window.
/// </summary>
public static class ShowMode
{
	public const int NO_ANIMATION = 0;
}
