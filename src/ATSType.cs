/// <summary>
/// 角色属性统计 id：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum ATSType
{
    ATS_hit,
    ATS_damage_max,
    ATS_damage_min,
    ATS_def_max,
    ATS_def_min,
}
