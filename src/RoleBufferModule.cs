/// <summary>
/// 增益 id（RoleBoostsBufferMgr.BoostsBufferOnceTotalValue 的参数）: the alliance tower's storage
/// that AllianceTowerResOpt adds to its limit, BoostsEnum.CVP_STORAGE_LIMIT.
/// </summary>
public static class RoleBufferModule
{
    public const int RoleBufferD = (int)BoostsEnum.CVP_STORAGE_LIMIT;
}
