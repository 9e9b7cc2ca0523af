/// <summary>
/// The ConfigID values that WorldBossMgr, ActivityAllRankDetail use, numbered in the order the code first names them.
/// </summary>
public enum ConfigID
{
    World_Boss_Attack,
    World_Boss_BaseLevel,
    CONFIG_ACTIVITY_RANK_COUNT,
}
