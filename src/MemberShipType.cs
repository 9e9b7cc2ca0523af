/// <summary>
/// 在联盟里的身份：NONE 表示不在这个联盟（不是 0 级成员）
/// </summary>
public enum MemberShipType
{
    NONE = -1,
    LEADER = 5,
}
