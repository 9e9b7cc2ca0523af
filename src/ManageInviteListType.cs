/// <summary>
/// 联盟邀请/申请列表的种类（AllianceManageInvitesList 的行）：黑名单管理的行为 3（AllianceBlackManage 以 3
/// 建未屏蔽的行，以 4 建已屏蔽的行，后者走解除屏蔽的分支）；其余三种只在客户端内部使用，按首次出现的顺序编号
/// </summary>
public enum ManageInviteListType
{
    Applicant,
    SearchSentInvite,
    SearchAPlayer,
    ManageBlack = 3,
}
