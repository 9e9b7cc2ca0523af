/// <summary>
/// 奖励类型：PBReward.type 的资源编号（ResourceS2CType）：金币 1，物品 7；QuestReward 的同一图标：
/// ICON-DJ-you 2，ICON-DJ-dianli 3，ICON-DJ-shiyou 4
/// </summary>
public enum RewardType
{
    MB_ONE = 7,
    GOLD = 1,
    OIL = 4,
    ELECT = 3,
    FOOD = 2,
}
