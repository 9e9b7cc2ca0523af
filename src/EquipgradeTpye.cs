/// <summary>
/// 装备品质（从1开始，对应底图DJ-ditu01到06）
/// </summary>
public enum EquipgradeTpye
{
	WHITE = 1,
	GREEN,
	BLUE,
	RADYGREEN,
	PURPLE,
	RADYORANGE,
}
