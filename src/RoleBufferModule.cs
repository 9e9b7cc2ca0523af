/// <summary>
/// 增益 id（RoleBoostsBufferMgr.BoostsBufferOnceTotalValue 的参数）
/// </summary>
public static class RoleBufferModule
{
    public const int RoleBufferD = 1;
}
