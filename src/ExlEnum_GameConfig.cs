/// <summary>
/// GameConfig table rows (Type column) read by name: the city level up to which a building's
/// screen opens on its help tab, and the city level range of the weak guide's first tip.
/// </summary>
public enum ExlEnum_GameConfig
{
	Strategy_RewardLevel = 1644,
	Guide_WeakGuideTips_1 = 1645,
}
