/// <summary>
/// 联盟权限表的操作 id：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum ExlAllianceOperType
{
    AO_UP_RANK,
    AO_DOWN_RANK,
    AO_KICK,
    AO_DIMISSION,
}
