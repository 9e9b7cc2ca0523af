/// <summary>
/// 角色数据（Game.RoleData）的下标
/// </summary>
public static class Role_Type
{
	public const int ACCELERATE_NEED_CONFIRM = 0;
}
