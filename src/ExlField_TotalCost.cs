using System.Collections.Generic;

/// <summary>
/// 累计消费活动: laid out as the TotalRecharge table, whose column indexes and helpers it uses.
/// </summary>
public class ExlField_TotalCost
{
    public static readonly int RewardType = ExlField_TotalRecharge.RewardType;

    public static ExlRow GetRowByTypeAndId(int promotePayId, int rewardId)
    {
        return ExlField_TotalRecharge.GetRowByTypeAndId(ExlDataMgr.TotalCost, promotePayId, rewardId);
    }

    public static List<net_pb.PBReward> GetRewardByTypeAndId(int promotePayId, int rewardId)
    {
        return ExlField_TotalRecharge.GetRewards(GetRowByTypeAndId(promotePayId, rewardId));
    }
}
