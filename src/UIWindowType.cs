/// <summary>
/// The UIWindowType values that TrafficResouHelp use, numbered in the order the code first names them.
/// </summary>
public static class UIWindowType
{
    public const int List = 0;
}
