/// <summary>
/// 三种战舰的储存上限（RoleBoosts的id）
/// </summary>
public enum PropertyChecker
{
	BattleShipStore,
	CruiserShipStore,
	DestoryShipStore,
}
