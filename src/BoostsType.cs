/// <summary>
/// 飞机制造加成（RoleBoosts的id）
/// </summary>
public enum BoostsType
{
	AIR_MAKE,
}
