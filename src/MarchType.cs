/// <summary>
/// The march types (PBMarchInfo.marchType, the numbers of WorldMarchEnum) that ArmTowerMgr,
/// PirateFirstVictoryUI, RallyDefendInfo, ArmTowerItemList use: pve_rally_monster 21 (WorldMarchEnum.PVERally:
/// WarItemList's marchType 21 where ArmTowerItemList names it),
/// REBEL_ATTACK 21 (the PvE rally, joined with PVERallyJoin), MarchType_PirateWar 21 (联盟集结 on a pirate),
/// defend_warship 12 (WarItemList's type 12 reinforcement where ArmTowerItemList names it). WORLD_BOSS_RET_MARCH
/// 102 and GUILD_BOSS_RET_MARCH 105 are the boss lands' PBRss.type that DockFormationInfo compares.
/// MarchType_PirateWarSummons 20 (WorldMarchEnum.PVEAttack): PirateFirstVictoryUI's rally refuses over it in
/// states 1 and 9 with -120027, as PirateUI does over BattleType.PVE; pve_monster_attack 20 too (PVEAttack,
/// pve 攻打野怪, the role's own attack that ArmTowerMgr skips a rally over). Assembly_War_A is still numbered in
/// the order the code first names it.
/// </summary>
public enum MarchType
{
    pve_rally_monster = 21,
    pve_monster_attack = 20,
    MarchType_PirateWarSummons = 20,
    MarchType_PirateWar = 21,
    WORLD_BOSS_RET_MARCH = 102,
    GUILD_BOSS_RET_MARCH = 105,
    Assembly_War_A = 6,
    defend_warship = 12,
    REBEL_ATTACK = 21,
}
