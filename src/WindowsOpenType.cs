/// <summary>
/// The WindowsOpenType values that LeagueMatchItem use, numbered in the order the code first names them.
/// </summary>
public static class WindowsOpenType
{
    public const int WINDOW_RIGHT = 0;
}
