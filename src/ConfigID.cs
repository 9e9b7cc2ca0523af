/// <summary>
/// GameConfig table rows that WorldBossMgr, ActivityAllRankDetail read, each its own row.
/// </summary>
public enum ConfigID
{
    World_Boss_Attack = 1628,
    World_Boss_BaseLevel = 1629,
    CONFIG_ACTIVITY_RANK_COUNT = 1630,
}
