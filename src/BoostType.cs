/// <summary>
/// 增益 id. eBoost77 … TOWER_DONATE_FAST are RoleBoosts ids: BoostsEnum's where the code reads the
/// same boost by number (77, as WorldBossMgr; the march speed's 104 and 204, as WarItemList) or
/// BoostsEnum names it (the alliance tower's repair limit and speed, its donations' limit and
/// cooldown, which AllianceTowerTechUI reads as TBoostType); HERO … ALLIANCE_ATTACT are the
/// boosts' sources (S2CBoosts.type), as RoleBoostsType and PBBoostsType number them.
/// </summary>
public enum BoostType
{
    eBoost77 = BoostsEnum.BossTimeCutDown,
    BoostSpeed = BoostsEnum.ALL_SPEED_ADD,
    BoostRetrieveSpeed = BoostsEnum.ALL_SPEED_ECONOMICS,
    BoostRepairSpeed = BoostsEnum.CVP_REPAIR_SPEED,
    HERO = RoleBoostsType.HERO,
    SEXY_GIRL = RoleBoostsType.SEXY_GIRL,
    EQUIP = RoleBoostsType.EQUIP,
    COMMON = RoleBoostsType.COMMON,
    ALLIANCE_ATTACT = RoleBoostsType.ALLIANCE,
    KiefAnimalsTrainNoTimeConsumeCount = BoostsEnum.CVP_REPAIRE_LIMIT,
    TOWER_DONATE_MORE = BoostsEnum.CVP_DONATE_LIMIT,
    TOWER_DONATE_FAST = BoostsEnum.CVP_DONATE_RECOVERY_SPEED,
}
