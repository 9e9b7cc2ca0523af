/// <summary>
/// The WindowType values that WonderBubble use, numbered in the order the code first names them.
/// </summary>
public static class WindowType
{
    public const int Window_Normal = 0;
}
