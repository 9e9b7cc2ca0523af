/// <summary>
/// Reward kinds of a daily gift-giving row: coins or a gift.
/// </summary>
public enum DailyRewardType
{
	RPCY_Type_Coin = 1,
	RPCY_Type_Gift,
}
