/*
 * Reads the CostRank table, whose rows are grouped by PromotePayID, and builds reward lists from
 * it. The static constructor resolves the column handles once, before first use, and leaves them 0
 * if ExlDataMgr.CostRank is null. Most lookups walk rows by index, skip null rows and compare
 * PromotePayID, ID or Type cells. GetRewardByTypeAndId builds on GetRowByTypeAndId, and
 * GetGoalById alone uses GetRowById.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 消费排行活动
/// </summary>
public class ExlField_CostRank
{
	static ExlField_CostRank()
	{
        ExlData data = ExlDataMgr.CostRank;
		if (data != null)
		{
			data.GetFieldByName("ID",out ID);
			data.GetFieldByName("PromotePayID",out PromotePayID);
			data.GetFieldByName("Type",out Type);
			data.GetFieldByName("Goal",out Goal);
			data.GetFieldByName("RewardType",out RewardType);
			data.GetFieldByName("RewardID_1",out RewardID_1);
			data.GetFieldByName("RewardNUM_1",out RewardNUM_1);
            data.GetFieldByName("RewardID_2", out RewardID_2);
            data.GetFieldByName("RewardNUM_2", out RewardNUM_2);
            data.GetFieldByName("RewardID_3", out RewardID_3);
            data.GetFieldByName("RewardNUM_3", out RewardNUM_3);
		}
	}

    public static int GetGoalById(int id)
    {
        // The result is the Goal cell of the row with this ID, parsed with int.Parse. It is 0 when
        // no such row exists or the table has no rows.
        int goal = 0;
        for (int i = 0; i < ExlDataMgr.CostRank.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.CostRank.GetRowById(id);
            if (null == row)
            {
                continue;
            }
            goal = int.Parse(row.GetRowField(Goal).ToString());
        }
        return goal;
    }

    /// <summary>
    /// 获取类型为Type的奖励列表
    /// </summary>
    /// <param name="promotePayId"></param>
    public static List<ExlRow> GetEntryListsByType(int promotePayId)
    {
        // Every row of the promotion is returned in index order, whatever its Type; an unknown
        // promotePayId gives an empty list.
        List<ExlRow> rowList = new List<ExlRow>();
        for (int i = 0; i < ExlDataMgr.CostRank.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.CostRank.GetRowByIndex(i);
            if (null == row)
            {
                continue;
            }
            if (promotePayId == (int)row.GetRowField(ExlField_CostRank.PromotePayID))
            {
                rowList.Add(row);
            }
        }
        return rowList;
    }
    /// <summary>
    /// 取得指定大类类型的列条记录总个数
    /// </summary>
    /// <param name="promotePayId"></param>
    /// <returns></returns>
    public static int GetTypeCount(int promotePayId)
    {
        int count = 0;
        for (int i = 0; i < ExlDataMgr.CostRank.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.CostRank.GetRowByIndex(i);
            if (null == row)
            {
                continue;
            }
            int arg1 = (int)row.GetRowField(ExlField_CostRank.PromotePayID);
            int arg2 = (int)row.GetRowField(ExlField_CostRank.Type);
            // Only rows with Type 1 are counted. For example, three rows for promotion 10 with
            // Types 1, 1 and 2 give a count of 2.
            if (arg1 == promotePayId && arg2 == 1)
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// 根据指定大类类型和id获取奖励数据
    /// </summary>
    /// <param name="promotePayId"></param>
    /// <returns></returns>
    public static List<net_pb.PBReward> GetRewardByTypeAndId(int promotePayId, int rewardId)
    {
        List<net_pb.PBReward> rewardList = new List<net_pb.PBReward>();
        ExlRow ExlGoods = GetRowByTypeAndId(promotePayId, rewardId);
        if (ExlGoods != null)
        {
            int rewardType = (int)ExlGoods.GetRowField(ExlField_CostRank.RewardType);
            // Only RewardType 1 produces entries; any other type, or a missing row, leaves the
            // list empty.
            if (rewardType == 1)
            {
                int rewardId_1 = (int)ExlGoods.GetRowField(ExlField_CostRank.RewardID_1);
                // Each of the three slots is used only when its ID is neither 0 nor -1, and
                // becomes a PBReward with type 7, arg1 set to the ID and arg2 to the count. For
                // example, RewardID_1 2001 with count 5, RewardID_2 -1 and RewardID_3 0 give one
                // reward, (7, 2001, 5).
                if (rewardId_1 != 0 && rewardId_1 != -1)
                {
                    int rewardNum_1 = (int)ExlGoods.GetRowField(ExlField_CostRank.RewardNUM_1);
                    net_pb.PBReward reward1 = new net_pb.PBReward();
                    reward1.type = 7;
                    reward1.arg1 = rewardId_1;
                    reward1.arg2 = rewardNum_1;
                    rewardList.Add(reward1);
                }
                // Slot 2 is checked on its own, so an empty first slot does not stop later ones.
                int rewardId_2 = (int)ExlGoods.GetRowField(ExlField_CostRank.RewardID_2);
                if (rewardId_2 != 0 && rewardId_2 != -1)
                {
                    int rewardNum_2 = (int)ExlGoods.GetRowField(ExlField_CostRank.RewardNUM_2);
                    net_pb.PBReward reward2 = new net_pb.PBReward();
                    reward2.type = 7;
                    reward2.arg1 = rewardId_2;
                    reward2.arg2 = rewardNum_2;
                    rewardList.Add(reward2);
                }
                int rewardId_3 = (int)ExlGoods.GetRowField(ExlField_CostRank.RewardID_3);
                if (rewardId_3 != 0 && rewardId_3 != -1)
                {
                    int rewardNum_3 = (int)ExlGoods.GetRowField(ExlField_CostRank.RewardNUM_3);
                    net_pb.PBReward reward3 = new net_pb.PBReward();
                    reward3.type = 7;
                    reward3.arg1 = rewardId_3;
                    reward3.arg2 = rewardNum_3;
                    rewardList.Add(reward3);
                }
            }
        }
        return rewardList;
    }
    /// <summary>
    /// 根据指定的大类类型和id取到行
    /// </summary>
    /// <param name="promotePayId"></param>
    /// <param name="rewardId"></param>
    /// <returns></returns>
    public static ExlRow GetRowByTypeAndId(int promotePayId, int rewardId)
    {
        for (int i = 0; i < ExlDataMgr.CostRank.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.CostRank.GetRowByIndex(i);
            if (null == row)
            {
                continue;
            }
            // Both cells must match, so an ID that exists only under another PromotePayID returns
            // null; among duplicates, the first row by index wins.
            if (promotePayId == (int)row.GetRowField(ExlField_CostRank.PromotePayID) && rewardId == (int)row.GetRowField(ExlField_CostRank.ID))
            {
                return row;
            }
        }
        return null;
    }
    public static readonly int ID;
    public static readonly int PromotePayID;
	public static readonly int Type;
	public static readonly int Goal;
	public static readonly int RewardType;
	public static readonly int RewardID_1;
    public static readonly int RewardNUM_1;
    public static readonly int RewardID_2;
    public static readonly int RewardNUM_2;
    public static readonly int RewardID_3;
    public static readonly int RewardNUM_3;

}  
