/// <summary>
/// The BattleRewardType values that LeagueMatchDesPanel use, numbered in the order the code first names them.
/// </summary>
public static class BattleRewardType
{
    public const int SEASON_TYPE = 0;
    public const int INTEGRAL_TYPE = 1;
    public const int RANK_TYPE = 2;
    public const int KILL_TYPE = 3;
}
