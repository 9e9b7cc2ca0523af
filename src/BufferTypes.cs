/// <summary>
/// 船坞的加成（RoleBoosts的id）
/// </summary>
public enum BufferTypes
{
	BT_MAX_DEFENCE_NUM,
	BT_DORMATION_ATTACT,
	BT_AUTO_REPAIR,
}
