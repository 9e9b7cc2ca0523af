/// <summary>
/// 联盟操作类型：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum ALLIANCE_OPERATE_TYPE
{
    ALLIANCE_OPERATE_CLEAR_GIFT,
}
