/// <summary>
/// 船坞回血加成（RoleBoosts的id）: ids of their own (as BoostsBufferIndex).
/// </summary>
public enum BufferBoostType
{
	Barrack_HpRecoverSpeedAdd = 412,
	Barrack_HpRecoverSpeedPer = 413,
}
