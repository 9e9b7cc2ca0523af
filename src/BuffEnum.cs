/// <summary>
/// 增益特殊值的种类：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum BuffEnum
{
    ENUM_UpperLimit,
    ENUM_TotalLevel,
}
