/// <summary>
/// 角色加成（RoleBoosts的id）
/// </summary>
public enum ROLEBOOSTS
{
	Repair,
}
