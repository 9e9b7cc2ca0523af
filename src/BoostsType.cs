/// <summary>
/// 飞机制造加成（RoleBoosts的id）: an id of its own (as BoostsBufferIndex).
/// </summary>
public enum BoostsType
{
	AIR_MAKE = 407,
}
