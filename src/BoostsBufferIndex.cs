/// <summary>
/// 角色加成（RoleBoosts的id）
/// </summary>
public static class BoostsBufferIndex
{
	public const int CureGoldReduce = 0;
}
