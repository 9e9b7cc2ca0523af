/// <summary>
/// 锻造加成（RoleBoosts的id）: an id of its own (as BoostsBufferIndex).
/// </summary>
public enum BoostForType
{
	BOOST_FORGING = 408,
}
