/// <summary>
/// 军事基地加成（RoleBoosts的id）: ids of their own (as BoostsBufferIndex).
/// </summary>
public enum BoostsBuffType
{
	eWarMarchSpeedUp = 409,
	eSendResCarryUp = 410,
	eCampProduceUp = 411,
}
