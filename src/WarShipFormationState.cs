/// <summary>
/// 编队在外的状态
/// </summary>
public enum WarShipFormationState
{
	Outing,
	Battling,
}
