/// <summary>
/// 道具的功能类型
/// </summary>
public enum ItemFunctionType
{
	CVEquipment,
	GeniusGem,
	GeniusFrag,
	GeniusShard,
	HeroShard,
}
