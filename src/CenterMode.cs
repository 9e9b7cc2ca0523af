/// <summary>
/// How OpenUIWindowBase centres a window.
/// </summary>
public static class CenterMode
{
	public const int DOUBLE_CENTER = 1;
}
