/// <summary>
/// Ids of the rows of the ItemBox table (ExlDataMgr.ItemBox) that the code names: the boxes of
/// resources, speed-ups and boosts that the item screens open. The screens also write box ids as
/// numbers (1 and 2 the VIP boxes of ItemCommon.ItemArryType, 3, 7, 31, 32, 35, 40): these ids
/// keep clear of them and of ItemCommonEnum, except the march speed-up's 7 (AddPlanetMarchFight)
/// and the carrier upgrade items' 31 that CVMainCityPanel counts as CVBaseUI counts CVLevelUpMat.
/// ItemCommon takes Stone to Silver as one range (Wood inside it).
/// </summary>
public enum ItemBox
{
	ResourcesStone = 4,
	ResourcesWood = 5,
	ResourcesSilver = 6,
	ResourcesFood = 8,
	ResourcesOil = 9,
	ResourcesOre = 10,
	AddPlanetMarchFight = 7,
	ResourcesElectric = 11,
	ResourcesUranium = 12,
	ResourcesSpeed = 13,
	ResourcesAccelerators = 14,
	AccelerationItem = 15,
	CVLevelUpMat = 31,
	HeroExp = 16,
	SweepTips = 17,
	IDynamicDamageAddedWithGoodsType = 18,
	IDynamicHurtingReducedWithGoodsType = 19,
	IncreaseTroopsQualityWithGoodsType = 20,
	IntensifyResourceWithGoodsType = 21,
	ProtectResourceWithGoodsType = 22,
}
