/*
 * Resolves the ranking reward table's column indices once, then looks up its rows by the Object
 * column, which holds the leaderboard type. GetActivityRankRewardLines returns every row of one
 * type. GetActivityRankRewardLine finds the single row of a type whose RankingRange "low,high"
 * contains a given rank. Both methods scan ExlDataMgr.RankReward in table order.
 */
using System.Collections.Generic;

/// <summary>
/// 排名奖励表(FL_RankingRewards)1--- 排行榜的类型1－－关卡，2－－武将评分，3--- 冲级大神，4--- 等级大神，5－－竞技等级大神，6--- 战斗力大神，7--- vip3玩家数,8 vip4玩家数
/// </summary>
public class ExlField_RankReward
{
    /// <summary>
    /// 1 :ID
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 2 :绑定类型。如果对象类型是玩家的话,表内的字段是玩家和pvp对象类型没用
    /// </summary>
    public static readonly int Object;
    /// <summary>
    /// 3 :排名范围。参加排名的个数及类型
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
    /// Each index is taken from its column name. If ExlDataMgr.RankReward is null, all indices keep
    /// their default 0.
    /// </summary>
    static ExlField_RankReward()
    {
        ExlData exlData = ExlDataMgr.RankReward;
        if (null != exlData)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("Object", out Object);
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
    /// Collects the rows whose Object equals objType, in table order, and returns an empty list
    /// when none match.
    /// </summary>
    public static List<ExlRow> GetActivityRankRewardLines(int objType)
    {
        List<ExlRow> lines = new List<ExlRow>();

        for (int i = 0; i < ExlDataMgr.RankReward.GetRowCount(); ++i)
        {
            ExlRow line = ExlDataMgr.RankReward.GetRowByIndex(i);

            int iObject = (int)line.GetRowField(ExlField_RankReward.Object);
            if (iObject == objType)
            {
                lines.Add(line);
            }
        }
        return lines;
    }

    /// <summary>
    /// Returns the first row of the given type whose inclusive range holds rank, or null if there
    /// is none. With "4,10", ranks 4 through 10 match and 11 does not. If a row of the matching
    /// type has no comma and rank reaches its lower bound, reading str[1] throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static ExlRow GetActivityRankRewardLine(int type, int rank)
    {
        for (int i = 0; i < ExlDataMgr.RankReward.GetRowCount(); ++i)
        {
            ExlRow line = ExlDataMgr.RankReward.GetRowByIndex(i);

            int otype = (int)line.GetRowField(ExlField_RankReward.Object);
            // RankingRange is split on every row. The && chain below parses the lower bound only
            // when the type matches, and the upper bound only when rank reaches the lower one.
            string[] str = line.GetRowField(ExlField_RankReward.RankingRange).ToString().Split(',');

            if ((otype == type) && (rank >= int.Parse(str[0])) && (rank <= int.Parse(str[1])))
            {
                return line;
            }
        }
        return null;
    }
}
