/// <summary>
/// 角色加成（RoleBoosts的id）: an id of its own. The boosts that the code names only by word take
/// ids from 401 up, apart from every BoostsEnum member and every number the code reads a boost by.
/// </summary>
public static class BoostsBufferIndex
{
	public const int CureGoldReduce = 401;
}
