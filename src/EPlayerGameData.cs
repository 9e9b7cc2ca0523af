/// <summary>
/// 角色数据（Game.RoleData）的下标
/// </summary>
public enum EPlayerGameData
{
	GotCV,
}
