/// <summary>
/// AllianceLimit 表的权限 id
/// </summary>
public static class LimitDefind
{
    public const int 召唤联盟BOSS = 106;
}
