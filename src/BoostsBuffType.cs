/// <summary>
/// 军事基地加成（RoleBoosts的id）
/// </summary>
public enum BoostsBuffType
{
	eWarMarchSpeedUp,
	eSendResCarryUp,
	eCampProduceUp,
}
