/// <summary>
/// Resources table ids of the three resource buildings' models, shown on their screen
/// (ResourceBuildingMgr.SetResModel).
/// </summary>
public enum BuildingModelID
{
	PowerPlant = 1,
	OilRig,
	NuclearReactor,
}
