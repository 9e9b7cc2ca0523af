/// <summary>
/// Output boosts of the three resource buildings (CityBuildingMgr, RoleBoostsBufferMgr): the
/// BoostsEnum output boosts of electricity, oil and uranium.
/// </summary>
public enum GBTBoostType
{
	PowerPlantSpeed = BoostsEnum.ECONOMICS_ENGRY_OUTPUT,
	OilRigSpeed = BoostsEnum.ECONOMICS_OIL_OUTPUT,
	NuclearReactorSpeed = BoostsEnum.ECONOMICS_URANIUM_OUTPUT,
}
