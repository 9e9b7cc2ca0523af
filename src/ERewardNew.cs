/// <summary>
/// Reward types of PBReward.type.
/// </summary>
public enum ERewardNew
{
	REWARD_TYPE_ITEM = 7,
}
