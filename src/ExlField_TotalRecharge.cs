/*
 * Reads the cumulative recharge reward table and turns its rows into reward messages. The static
 * constructor reads the column indexes once, including three RewardID_n/RewardNUM_n pairs.
 * GetEntryListsByType collects every row of one PromotePayID. GetRewardByTypeAndId finds one row
 * by PromotePayID and ID and passes it to GetRewards, which builds the PBReward list. The ExlData
 * overload and GetRewards accept any table, but they still use this class's column indexes, so
 * that table must have the same column layout.
 */
using System.Collections.Generic;

/// <summary>
/// 累计充值活动: the reward rows of each promote pay id (same columns as ExlField_CostRank).
/// </summary>
public class ExlField_TotalRecharge
{
    public static readonly int ID;
    public static readonly int PromotePayID;
    public static readonly int Goal;
    public static readonly int RewardType;
    /// <summary>
    /// The length 3 must match the loop bounds in the static constructor and in GetRewards.
    /// </summary>
    public static readonly int[] RewardID = new int[3];
    public static readonly int[] RewardNUM = new int[3];

    static ExlField_TotalRecharge()
    {
        ExlData data = ExlDataMgr.TotalRecharge;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("PromotePayID", out PromotePayID);
            data.GetFieldByName("Goal", out Goal);
            data.GetFieldByName("RewardType", out RewardType);
            for (int i = 0; i < 3; i++)
            {
                // i + 1 makes the names RewardID_1 to RewardID_3 and RewardNUM_1 to RewardNUM_3.
                data.GetFieldByName("RewardID_" + (i + 1), out RewardID[i]);
                data.GetFieldByName("RewardNUM_" + (i + 1), out RewardNUM[i]);
            }
        }
    }

    public static List<ExlRow> GetEntryListsByType(int promotePayId)
    {
        List<ExlRow> rowList = new List<ExlRow>();
        // This is a linear scan over every row. Matches are kept in table order, and an unmatched
        // id gives an empty list, not null.
        for (int i = 0; i < ExlDataMgr.TotalRecharge.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.TotalRecharge.GetRowByIndex(i);
            if (promotePayId == (int)row.GetRowField(PromotePayID))
            {
                rowList.Add(row);
            }
        }
        return rowList;
    }

    public static ExlRow GetRowByTypeAndId(int promotePayId, int rewardId)
    {
        // Searches this class's own table through the general overload.
        return GetRowByTypeAndId(ExlDataMgr.TotalRecharge, promotePayId, rewardId);
    }

    public static List<net_pb.PBReward> GetRewardByTypeAndId(int promotePayId, int rewardId)
    {
        return GetRewards(GetRowByTypeAndId(promotePayId, rewardId));
    }

    /// <summary>
    /// The first row of the table with that PromotePayID and ID (the first two columns), or null.
    /// </summary>
    public static ExlRow GetRowByTypeAndId(ExlData data, int promotePayId, int rewardId)
    {
        // Both columns must match, and the first matching row wins, so later rows that repeat the
        // same pair are never returned.
        for (int i = 0; i < data.GetRowCount(); i++)
        {
            ExlRow row = data.GetRowByIndex(i);
            if (rewardId == (int)row.GetRowField(ID) && promotePayId == (int)row.GetRowField(PromotePayID))
            {
                return row;
            }
        }
        return null;
    }

    /// <summary>
    /// The item rewards (type 7) of a row whose RewardType is 1; slots with id 0 or -1 are empty.
    /// </summary>
    public static List<net_pb.PBReward> GetRewards(ExlRow row)
    {
        List<net_pb.PBReward> rewardList = new List<net_pb.PBReward>();
        // A null row, or any RewardType other than 1, gives an empty list.
        if (row != null && (int)row.GetRowField(RewardType) == 1)
        {
            for (int i = 0; i < 3; i++)
            {
                int id = (int)row.GetRowField(RewardID[i]);
                // For example, if the slot ids are 1001, 0 and -1, one reward is built: arg1 1001,
                // with arg2 taken from RewardNUM_1.
                if (id != 0 && id != -1)
                {
                    net_pb.PBReward reward = new net_pb.PBReward();
                    // Every reward built here gets type 7, with the item id in arg1 and the count
                    // in arg2.
                    reward.type = 7;
                    reward.arg1 = id;
                    reward.arg2 = (int)row.GetRowField(RewardNUM[i]);
                    rewardList.Add(reward);
                }
            }
        }
        return rewardList;
    }
}
