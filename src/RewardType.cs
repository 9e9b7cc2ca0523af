/// <summary>
/// 奖励类型：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum RewardType
{
    MB_ONE,
    GOLD,
    OIL,
    ELECT,
    FOOD,
}
