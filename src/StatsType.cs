/// <summary>
/// 统计数值的显示方式：Digit is the RoleStats StatsType shown with no number (RoleOtherAttrbute leaves type 2 out);
/// Speed the StatsID of the win rate (keys 1 over 1 + 2, as RoleOtherAttrbute and AllianceSummaryStats read StatsID 7)
/// </summary>
public enum StatsType
{
    Digit = 2,
    Speed = 7,
}
