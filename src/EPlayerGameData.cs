/// <summary>
/// 角色数据（Game.RoleData）的下标
/// GotCV is a key of its own (313): the first commit writes no number for it.
/// </summary>
public enum EPlayerGameData
{
	GotCV = 313,
}
