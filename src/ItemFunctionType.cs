/// <summary>
/// 道具的功能类型
/// Item table types (ExlField_Item.GetItemType) as Paypackage_info's item tip writes them for the same
/// windows: 66 a carrier equipment, 62 a genius read by line, 63 by tier, 64 the universal card (40),
/// 68 the general's universal card (45).
/// </summary>
public enum ItemFunctionType
{
	CVEquipment = 66,
	GeniusGem = 62,
	GeniusFrag = 63,
	GeniusShard = 64,
	HeroShard = 68,
}
