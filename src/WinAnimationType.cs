/// <summary>
/// The WinAnimationType values that RadarLevelDiffPanel use, numbered in the order the code first names them.
/// </summary>
public static class WinAnimationType
{
    public const int e_RightOnly = 0;
}
