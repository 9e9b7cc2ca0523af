/// <summary>
/// 角色加成（RoleBoosts的id）: an id of its own (as BoostsBufferIndex).
/// </summary>
public enum ROLEBOOSTS
{
	Repair = 414,
}
