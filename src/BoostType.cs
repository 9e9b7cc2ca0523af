/// <summary>
/// 增益 id：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum BoostType
{
    eBoost77,
    BoostSpeed,
    BoostRetrieveSpeed,
    BoostRepairSpeed,
    HERO,
    SEXY_GIRL,
    EQUIP,
    COMMON,
    ALLIANCE_ATTACT,
    KiefAnimalsTrainNoTimeConsumeCount,
    TOWER_DONATE_MORE,
    TOWER_DONATE_FAST,
}
