/// <summary>
/// 联盟邀请/申请列表的种类：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum ManageInviteListType
{
    Applicant,
    SearchSentInvite,
    SearchAPlayer,
    ManageBlack,
}
