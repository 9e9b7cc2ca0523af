/*
 * Resolves the column indices of the newer ranking reward table, ExlDataMgr.RankReward_NewTwo,
 * once. It then filters the table's rows by GroupID, which holds the leaderboard type. The static
 * indices let a caller read the range and reward columns of each returned row.
 */
using System.Collections.Generic;

/// <summary>
/// 排名奖励表(FL_RankingRewards_New)
/// </summary>
public class ExlField_RankReward_NewTwo
{
    /// <summary>
    /// 1 :ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 2 :排行类型。1－－关卡，2－－武将评分，3--- 冲级大神，4--- 等级大神，5－－竞技等级大神，6--- 战斗力大神，7--- vip3玩家数,8 vip4玩家数
    /// </summary>
    public static readonly int GroupID;
    /// <summary>
    /// 3 :排名区间
    /// </summary>
    public static readonly int RankingRange;
    /// <summary>
    /// 4 :奖励礼包。固定礼包，三个类型对应不同的gift表的主键
    /// </summary>
    public static readonly int RewardGift;
    /// <summary>
    /// 5 :奖励ID_1。
    /// </summary>
    public static readonly int RewardArg1_1;
    /// <summary>
    /// 6 :奖励数量_1。
    /// </summary>
    public static readonly int RewardArg1_2;
    /// <summary>
    /// 7 :奖励权重_1。
    /// </summary>
    public static readonly int RewardArg1_3;
    /// <summary>
    /// 8 :奖励ID_2。
    /// </summary>
    public static readonly int RewardArg2_1;
    /// <summary>
    /// 9 :奖励数量_2。
    /// </summary>
    public static readonly int RewardArg2_2;
    /// <summary>
    /// 10 :奖励权重_2。
    /// </summary>
    public static readonly int RewardArg2_3;
    /// <summary>
    /// 11 :奖励ID_3。
    /// </summary>
    public static readonly int RewardArg3_1;
    /// <summary>
    /// 12 :奖励数量_3。
    /// </summary>
    public static readonly int RewardArg3_2;
    /// <summary>
    /// 13 :奖励权重_3。
    /// </summary>
    public static readonly int RewardArg3_3;

    /// <summary>
    /// Each index comes from its column name. If the table is null, all indices stay 0.
    /// </summary>
    static ExlField_RankReward_NewTwo()
    {
        ExlData exlData = ExlDataMgr.RankReward_NewTwo;
        if (null != exlData)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("GroupID", out GroupID);
            exlData.GetFieldByName("RankingRange", out RankingRange);
            exlData.GetFieldByName("RewardGift", out RewardGift);
            exlData.GetFieldByName("RewardArg1_1", out RewardArg1_1);
            exlData.GetFieldByName("RewardArg1_2", out RewardArg1_2);
            exlData.GetFieldByName("RewardArg1_3", out RewardArg1_3);
            exlData.GetFieldByName("RewardArg2_1", out RewardArg2_1);
            exlData.GetFieldByName("RewardArg2_2", out RewardArg2_2);
            exlData.GetFieldByName("RewardArg2_3", out RewardArg2_3);
            exlData.GetFieldByName("RewardArg3_1", out RewardArg3_1);
            exlData.GetFieldByName("RewardArg3_2", out RewardArg3_2);
            exlData.GetFieldByName("RewardArg3_3", out RewardArg3_3);
        }
    }

    /// <summary>
    /// Returns the rows whose GroupID equals group, in table order, skipping null rows. No match
    /// gives an empty list, not null. Only the integer GroupID is compared, so no RankingRange
    /// format is required here.
    /// </summary>
    public static List<ExlRow> GetActivityRankRewardLines(int group)
    {
        List<ExlRow> lines = new List<ExlRow>();

        for (int i = 0; i < ExlDataMgr.RankReward_NewTwo.GetRowCount(); ++i)
        {
            ExlRow line = ExlDataMgr.RankReward_NewTwo.GetRowByIndex(i);
            if (null == line)
            {
                continue;
            }

            int iGroup = (int)line.GetRowField(ExlField_RankReward_NewTwo.GroupID);
            if (iGroup == group)
            {
                lines.Add(line);
            }
        }
        return lines;
    }
}
