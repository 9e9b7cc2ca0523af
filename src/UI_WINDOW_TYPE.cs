/// <summary>
/// The UI_WINDOW_TYPE values that FightManagePanel use, numbered in the order the code first names them.
/// </summary>
public static class UI_WINDOW_TYPE
{
    public const int INSTANCE = 0;
}
