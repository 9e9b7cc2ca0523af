/// <summary>
/// The cross-server world that CrossServerWindow joins and leaves: the first melee world, the one
/// CrossServerUI names as 1 (zone 0 is the home world).
/// </summary>
public static class JoinKing
{
    public const int Melee = (int)WorldMarchType.MeleeWorldOne;
}
