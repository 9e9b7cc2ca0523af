/// <summary>
/// 联盟成员管理操作：AllianceLimit 的按钮传给 AllianceManageMember.InitAllianceManageMember 的值
/// （-1 踢出, 0 降级, 1 升级, 2 转让盟主）
/// </summary>
public enum ManageMemberType
{
    Expel = -1,
    Downgrade = 0,
    Promote = 1,
    ChangeLeader = 2,
}
