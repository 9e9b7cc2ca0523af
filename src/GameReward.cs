/// <summary>
/// Reward kinds of PBReward.type (RewardTools): the same numbers as the server's resource ids (ResourceS2CType), item 7, hero exp 8, alliance contribution 9.
/// RES_OIL shows the uranium icon and text (ICON-DJ-you, Text 14), RES_ELE electricity, RES_ORE oil (ICON-DJ-shiyou, Text 10):
/// 2, 3 and 4, as QuestReward, MailInfoWar and MailInfoTransport read them; RES_MINERAL is ORE 5, RES_FOOD GRAIN 6.
/// </summary>
public enum GameReward
{
	RES_COIN = 1,
	RES_MINERAL = 5,
	RES_OIL = 2,
	RES_ORE = 4,
	RES_ELE = 3,
	RES_FOOD = 6,
	ITEM = 7,
	HERO_EXP = 8,
	UNION_CONTRIBUTE = 9,
}
