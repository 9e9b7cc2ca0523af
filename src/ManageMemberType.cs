/// <summary>
/// 联盟成员管理操作：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum ManageMemberType
{
    Expel,
    Downgrade,
    Promote,
    ChangeLeader,
}
