/// <summary>
/// 编队在外的状态
/// The formation states (S2CWarShipFormation.state) in which DockFormationInfo keeps the formation's carrier
/// (State 4 or 5, out on a march or a rally), as DockRedLightAlert and QueueTimeBattleUI read them.
/// </summary>
public enum WarShipFormationState
{
	Outing = 4,
	Battling = 5,
}
