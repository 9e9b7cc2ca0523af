/// <summary>
/// The DockType values that CrossServerWindow use, numbered in the order the code first names them.
/// </summary>
public static class DockType
{
    public const int StayLongth = 0;
}
