/// <summary>
/// RewardType column of the pay activity reward tables.
/// </summary>
public enum RewardTypeEunm
{
	ITEM_REWARD = 1,
	AIR_PLANE_REWARD,
	CARRIER_PLANE_REWARD,
}
