/// <summary>
/// Reward kinds of PBReward.type (RewardTools): the same numbers as the server's resource ids (ResourceS2CType), item 7, hero exp 8, alliance contribution 9.
/// </summary>
public enum GameReward
{
	RES_COIN = 1,
	RES_MINERAL = 2,
	RES_OIL = 3,
	RES_ORE = 4,
	RES_ELE = 5,
	RES_FOOD = 6,
	ITEM = 7,
	HERO_EXP = 8,
	UNION_CONTRIBUTE = 9,
}
