/// <summary>
/// 联盟操作类型（opt_type）：AllianceGiftsList 写出的数
/// </summary>
public enum ALLIANCE_OPERATE_TYPE
{
    // opening, swapping and clearing gifts share one operation (AllianceGiftsList sends 120)
    ALLIANCE_OPERATE_CLEAR_GIFT = 120,
}
