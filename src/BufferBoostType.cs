/// <summary>
/// 船坞回血加成（RoleBoosts的id）
/// </summary>
public enum BufferBoostType
{
	Barrack_HpRecoverSpeedAdd,
	Barrack_HpRecoverSpeedPer,
}
