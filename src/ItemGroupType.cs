/// <summary>
/// 道具的分组
/// Item table groups (ExlField_Item.GetItemGroup) as the first commit writes them: 10 the carriers (a CVData
/// row, shown in CVDesOtherPanel by Paypackage_info's item tip), 9 the planes (AirItemInfoUI).
/// </summary>
public enum ItemGroupType
{
	AirShip = 10,
	CVTEMP = 10,
	AIRCRAFT_NOPUTON = 9,
}
