/// <summary>
/// 联盟权限表的权限 id：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum AllianceLimitType
{
    Agree,
}
