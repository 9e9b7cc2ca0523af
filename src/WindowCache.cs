/// <summary>
/// Depth layers that OpenWindowsBase puts a window on.
/// </summary>
public static class WindowCache
{
	public enum WindowsType
	{
		WidowNormal = 0,
		WidowBackpack,
	}
}
