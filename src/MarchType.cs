/// <summary>
/// The MarchType values that ArmTowerMgr, PirateFirstVictoryUI use, numbered in the order the code first names them.
/// </summary>
public enum MarchType
{
    pve_rally_monster,
    pve_monster_attack,
    MarchType_PirateWarSummons,
    MarchType_PirateWar,
    WORLD_BOSS_RET_MARCH,
    GUILD_BOSS_RET_MARCH,
    Assembly_War_A,
    defend_warship,
    REBEL_ATTACK,
}
