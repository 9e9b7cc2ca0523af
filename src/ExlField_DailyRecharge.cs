/*
 * Reads the DailyRecharge table, whose rows are grouped by PromotePayID and tagged with a Day, and
 * turns a row's reward columns into PBReward entries or an info ID. The static constructor
 * resolves the column handles once before any member is used, leaving them 0 if
 * ExlDataMgr.DailyRecharge is null. The list and row lookups walk rows in index order and skip
 * null rows. GetRewardByTypeAndId and GetCVInfoIdByTypeAndId both start from GetRowByTypeAndId and
 * then branch on the RewardType cell.
 */
using System;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// 每日充值活动
/// </summary>
public class ExlField_DailyRecharge
{
	static ExlField_DailyRecharge()
	{
        ExlData data = ExlDataMgr.DailyRecharge;
		if (data != null)
		{
			data.GetFieldByName("ID",out ID);
			data.GetFieldByName("PromotePayID",out PromotePayID);
			data.GetFieldByName("Type",out Type);
			data.GetFieldByName("Day",out Day);
			data.GetFieldByName("GoodsID_GP",out GoodsID_GP);
            data.GetFieldByName("GoodsID_IOS", out GoodsID_IOS);
			data.GetFieldByName("Arg",out Arg);
			data.GetFieldByName("RewardType",out RewardType);
			data.GetFieldByName("RewardID_1",out RewardID_1);
			data.GetFieldByName("RewardNUM_1",out RewardNUM_1);
            data.GetFieldByName("RewardID_2", out RewardID_2);
            data.GetFieldByName("RewardNUM_2", out RewardNUM_2);
            data.GetFieldByName("RewardID_3", out RewardID_3);
            data.GetFieldByName("RewardNUM_3", out RewardNUM_3);
		}
	}
    /// <summary>
    /// 获取类型为Type的充值列表
    /// </summary>
    /// <param name="promotePayId"></param>
    public static List<ExlRow> GetEntryListsByType(int promotePayId)
    {
        // Returns every row of the promotion, all days included, in index order; no match gives an
        // empty list.
        List<ExlRow> rowList = new List<ExlRow>();
        for (int i = 0; i < ExlDataMgr.DailyRecharge.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.DailyRecharge.GetRowByIndex(i);
            if (null == row)
            {
                continue;
            }
            if (promotePayId == (int)row.GetRowField(ExlField_DailyRecharge.PromotePayID))
            {
                rowList.Add(row);
            }
        }
        return rowList;
    }

    /// <summary>
    /// 根据指定的大类类型和day取到行
    /// </summary>
    /// <param name="promotePayId"></param>
    /// <param name="day"></param>
    /// <returns></returns>
    public static List<ExlRow> GetRowByTypeAndDay(int promotePayId, int day)
    {
        // Unlike GetRowByTypeAndId, this collects every row matching both the promotion and the
        // day, not just the first; an empty list means none matched.
        List<ExlRow> rowList = new List<ExlRow>();
        for (int i = 0; i < ExlDataMgr.DailyRecharge.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.DailyRecharge.GetRowByIndex(i);
            if (null == row)
            {
                continue;
            }
            if (promotePayId == (int)row.GetRowField(ExlField_DailyRecharge.PromotePayID) && day == (int)row.GetRowField(ExlField_DailyRecharge.Day))
            {
                rowList.Add(row);
            }
        }
        return rowList;
    }

    /// <summary>
    /// 根据指定的大类类型和id取到行
    /// </summary>
    /// <param name="promotePayId"></param>
    /// <param name="rewardId"></param>
    /// <returns></returns>
    public static ExlRow GetRowByTypeAndId(int promotePayId, int rewardId)
    {
        for (int i = 0; i < ExlDataMgr.DailyRecharge.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.DailyRecharge.GetRowByIndex(i);
            if (null == row)
            {
                continue;
            }
            // Matches the ID only within this promotion and returns the first such row by index,
            // or null.
            if (promotePayId == (int)row.GetRowField(ExlField_DailyRecharge.PromotePayID) && rewardId == (int)row.GetRowField(ExlField_DailyRecharge.ID))
            {
                return row;
            }
        }
        return null;
    }

    /// <summary>
    /// 根据指定大类类型和id获取奖励数据
    /// </summary>
    /// <param name="promotePayId"></param>
    /// <returns></returns>
    public static List<PBReward> GetRewardByTypeAndId(int promotePayId, int rewardId)
    {
        List<PBReward> rewardList = new List<PBReward>();
        ExlRow ExlGoods = GetRowByTypeAndId(promotePayId, rewardId);
        if (ExlGoods != null)
        {
            int rewardType = (int)ExlGoods.GetRowField(ExlField_DailyRecharge.RewardType);
            // Only RewardType 1 is turned into PBReward entries here; RewardType 3 is read by
            // GetCVInfoIdByTypeAndId, and other types give an empty list.
            if (rewardType == 1)
            {
                int rewardId_1 = (int)ExlGoods.GetRowField(ExlField_DailyRecharge.RewardID_1);
                // A slot counts only when its ID is neither 0 nor -1; it becomes type 7 with arg1
                // set to the ID and arg2 to the count. For example, IDs 3001, 0 and 3002 with
                // counts 10, 4 and 1 give two rewards, (7,3001,10) and (7,3002,1).
                if (rewardId_1 != 0 && rewardId_1 != -1)
                {
                    int rewardNum_1 = (int)ExlGoods.GetRowField(ExlField_DailyRecharge.RewardNUM_1);
                    PBReward reward1 = new PBReward();
                    reward1.type = 7;
                    reward1.arg1 = rewardId_1;
                    reward1.arg2 = rewardNum_1;
                    rewardList.Add(reward1);
                }
                // Each slot is tested on its own, so a skipped slot does not stop the next one.
                int rewardId_2 = (int)ExlGoods.GetRowField(ExlField_DailyRecharge.RewardID_2);
                if (rewardId_2 != 0 && rewardId_2 != -1)
                {
                    int rewardNum_2 = (int)ExlGoods.GetRowField(ExlField_DailyRecharge.RewardNUM_2);
                    PBReward reward2 = new PBReward();
                    reward2.type = 7;
                    reward2.arg1 = rewardId_2;
                    reward2.arg2 = rewardNum_2;
                    rewardList.Add(reward2);
                }
                int rewardId_3 = (int)ExlGoods.GetRowField(ExlField_DailyRecharge.RewardID_3);
                if (rewardId_3 != 0 && rewardId_3 != -1)
                {
                    int rewardNum_3 = (int)ExlGoods.GetRowField(ExlField_DailyRecharge.RewardNUM_3);
                    PBReward reward3 = new PBReward();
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
    /// 根据指定大类类型和id获取奖励中的cv的应用信息ID
    /// </summary>
    /// <param name="promotePayId"></param>
    /// <returns></returns>
    public static int GetCVInfoIdByTypeAndId(int promotePayId, int rewardId)
    {
        ExlRow ExlGoods = GetRowByTypeAndId(promotePayId, rewardId);
        if (ExlGoods != null)
        {
            int rewardType = (int)ExlGoods.GetRowField(ExlField_DailyRecharge.RewardType);
            // For RewardType 3, the RewardID_1 cell is returned as the info ID; the count and the
            // other two slots are not read.
            if (rewardType == 3)
            {
                int rewardInfoId = (int)ExlGoods.GetRowField(ExlField_DailyRecharge.RewardID_1);
                if (rewardInfoId != 0 && rewardInfoId != -1)
                {
                    return rewardInfoId;
                }
            }
        }
        // 0 covers a missing row, another RewardType, and a RewardID_1 of 0 or -1 alike.
        return 0;
    }

	public static readonly int ID;
    public static readonly int PromotePayID;
	public static readonly int Type;
	public static readonly int Day;
	public static readonly int GoodsID_GP;
    public static readonly int GoodsID_IOS;
	public static readonly int Arg;
	public static readonly int RewardType;
	public static readonly int RewardID_1;
	public static readonly int RewardNUM_1;
    public static readonly int RewardID_2;
    public static readonly int RewardNUM_2;
    public static readonly int RewardID_3;
    public static readonly int RewardNUM_3;
}  
