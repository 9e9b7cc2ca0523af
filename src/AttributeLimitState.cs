/// <summary>
/// AllianceLimit 表里某职位对某权限的值
/// </summary>
public static class AttributeLimitState
{
    public const int Allow = 1;
}
