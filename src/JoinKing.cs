/// <summary>
/// The JoinKing values that CrossServerWindow use, numbered in the order the code first names them.
/// </summary>
public static class JoinKing
{
    public const int Melee = 0;
}
