/// <summary>
/// Where a land of the city lies (SpaceType column of the CitySpace tables): OutCity is the outer
/// city, where empty lands show their own label.
/// </summary>
public enum SpaceType
{
	OutCity,
}
