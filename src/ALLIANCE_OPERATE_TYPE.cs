/// <summary>
/// 联盟操作类型：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum ALLIANCE_OPERATE_TYPE
{
    // opening, swapping and clearing gifts share one operation (AllianceGiftsList sends 120)
    ALLIANCE_OPERATE_CLEAR_GIFT = 120,
}
