/// <summary>
/// 编队的状态（WarShipFormation.state）
/// </summary>
public enum FormationState
{
	Formation_NOT_FORMATION,
	Formation_PVE,
}

/// <summary>
/// 编队在家/行军中
/// </summary>
public enum formationState
{
	FormationStateHome,
	FormationStateMarching,
}
