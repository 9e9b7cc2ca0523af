/// <summary>
/// 锻造加成（RoleBoosts的id）
/// </summary>
public enum BoostForType
{
	BOOST_FORGING,
}
