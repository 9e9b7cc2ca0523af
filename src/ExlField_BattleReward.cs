/*
 * Maps the BattleReward table's columns to static indexes and returns every row of one reward
 * type, in table order, as a new list.
 */
using System.Collections.Generic;

public class ExlField_BattleReward
{
	public static readonly int Rank;
	public static readonly int RewardType;
	public static readonly int RewardPoint;
	public static readonly int Reward_1;
	public static readonly int RewardNum_1;
	public static readonly int Reward_2;
	public static readonly int RewardNum_2;
	public static readonly int Reward_3;
	public static readonly int RewardNum_3;

	static ExlField_BattleReward()
	{
		ExlData Data = ExlDataMgr.BattleReward; if (Data == null) return;
		Data.GetFieldByName("Rank", out Rank);
		Data.GetFieldByName("RewardType", out RewardType);
		Data.GetFieldByName("RewardPoint", out RewardPoint);
		Data.GetFieldByName("Reward_1", out Reward_1);
		Data.GetFieldByName("RewardNum_1", out RewardNum_1);
		Data.GetFieldByName("Reward_2", out Reward_2);
		Data.GetFieldByName("RewardNum_2", out RewardNum_2);
		Data.GetFieldByName("Reward_3", out Reward_3);
		Data.GetFieldByName("RewardNum_3", out RewardNum_3);
	}
	public static List<ExlRow> GetListByType(int type)
	{
		List<ExlRow> rewardList = new List<ExlRow>();
		ExlRow row = null;
		for (int i=0;i< ExlDataMgr.BattleReward.GetRowCount();i++)
		{
			row = ExlDataMgr.BattleReward.GetRowByIndex(i);
			// RewardType is converted to text and parsed, so a non-numeric cell throws. A type
			// that matches no row yields an empty list, not null.
			if (int.Parse(row.GetRowField(RewardType).ToString())== type)
			{
				rewardList.Add(row);
			}
			row = null;
		}
		return rewardList;
	}

}
