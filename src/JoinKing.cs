/// <summary>
/// The cross-server world that CrossServerWindow joins and leaves: the first melee world, war zone
/// 3 as CrossServerUI numbers it (zone 0 is the home world).
/// </summary>
public static class JoinKing
{
    public const int Melee = (int)WorldMarchType.MeleeWorldOne;
}
