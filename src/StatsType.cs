/// <summary>
/// 统计数值的显示方式：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum StatsType
{
    Digit,
    Speed,
}
