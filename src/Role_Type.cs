/// <summary>
/// 角色数据（Game.RoleData）的下标
/// ACCELERATE_NEED_CONFIRM is the "confirm before spending gold" setting, key 209 (ReconfirmControlPanel's
/// push type), which every first-commit gold button reads before its Text 222 confirm.
/// </summary>
public static class Role_Type
{
	public const int ACCELERATE_NEED_CONFIRM = 209;
}
