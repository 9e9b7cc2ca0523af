/// <summary>
/// The UI_GROUP values that LevelDiffPanel, LevelDiffInfo use, numbered in the order the code first names them.
/// </summary>
public static class UI_GROUP
{
    public const int INFO = 0;
}
