/// <summary>
/// Boosts of the resource buildings' output (ResourceBuildingMgr): the player's own, which are
/// the BoostsEnum output boosts of electricity, oil and uranium, and the alliance's, which have
/// no BoostsEnum twin and are numbered apart from it.
/// </summary>
public enum ExlEnum_GameBoostID
{
	Mill_Produce = BoostsEnum.ECONOMICS_ENGRY_OUTPUT,
	Mine_Produce = BoostsEnum.ECONOMICS_OIL_OUTPUT,
	Depot_Produce = BoostsEnum.ECONOMICS_URANIUM_OUTPUT,
	Alliance_Mill_Produce = 1001,
	Alliance_Mine_Produce = 1002,
	Alliance_Depot_Produce = 1003,
}
