/// <summary>
/// Ids of the rows of the ItemBox table (ExlDataMgr.ItemBox) that the code names: the boxes of
/// resources, speed-ups and boosts that the item screens open. Numbered in order here; the
/// shipped ItemBox table uses the same ids. ItemCommon takes Stone to Silver as one range (Wood
/// inside it), and the march screens open box 7 with the march speed-up (AddPlanetMarchFight).
/// </summary>
public enum ItemBox
{
	ResourcesStone = 1,
	ResourcesWood,
	ResourcesSilver,
	ResourcesFood,
	ResourcesOil,
	ResourcesOre,
	AddPlanetMarchFight,
	ResourcesElectric,
	ResourcesUranium,
	ResourcesSpeed,
	ResourcesAccelerators,
	AccelerationItem,
	CVLevelUpMat,
	HeroExp,
	SweepTips,
	IDynamicDamageAddedWithGoodsType,
	IDynamicHurtingReducedWithGoodsType,
	IncreaseTroopsQualityWithGoodsType,
	IntensifyResourceWithGoodsType,
	ProtectResourceWithGoodsType,
}
