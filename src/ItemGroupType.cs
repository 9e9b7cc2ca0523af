/// <summary>
/// 道具的分组
/// </summary>
public enum ItemGroupType
{
	AirShip,
	CVTEMP,
	AIRCRAFT_NOPUTON,
}
