/// <summary>
/// 联盟职位（成员的 rank，1 最低，5 为盟主）
/// </summary>
public enum AllianceRank
{
    MEMBER = 1,
    FELLOW = 4,
    LeaderDeputy = 4,
}
