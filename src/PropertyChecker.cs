/// <summary>
/// 三种战舰的储存上限（RoleBoosts的id）: BoostsEnum's BB_TRAIN_CAPACITY, CC_TRAIN_CAPACITY and
/// DD_TRAIN_CAPACITY, to which the shipyard adds ECONOMICS_TRAIN_CAPACITY (42).
/// </summary>
public enum PropertyChecker
{
	BattleShipStore = BoostsEnum.BB_TRAIN_CAPACITY,
	CruiserShipStore = BoostsEnum.CC_TRAIN_CAPACITY,
	DestoryShipStore = BoostsEnum.DD_TRAIN_CAPACITY,
}
