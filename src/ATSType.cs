/// <summary>
/// 角色属性统计 id：role-data keys of the destroyed/lost ratio (RoleStats StatsID 13: keys 9 + 10 over 11 + 12,
/// as RoleOtherAttrbute and AllianceSummaryStats read them)
/// </summary>
public enum ATSType
{
    ATS_hit = 13,
    ATS_damage_max = 11,
    ATS_damage_min = 12,
    ATS_def_max = 9,
    ATS_def_min = 10,
}
