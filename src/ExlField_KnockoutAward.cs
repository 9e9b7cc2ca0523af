/*
 * Reads knockout reward rows. It resolves column handles once, then either scans all rows for a
 * season or looks up one row by order id. Season ids are parsed from text with int.Parse, so a
 * non-numeric cell throws. Reward ids and reward counts are stored as text, split on '|' where
 * several rewards share a row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ExlField_KnockoutAward
{
	public static readonly int OrderId;
	public static readonly int CompetitionSeasonID;
	public static readonly int LowestRanking;
	public static readonly int TopRanking;
	public static readonly int RewardID;
	public static readonly int RewardNumber;
	
	static ExlField_KnockoutAward()
	{
		ExlData xmlData = ExlDataMgr.KnockoutAward;
		
		if(xmlData != null)
		{
			xmlData.GetFieldByName("OrderId", out OrderId);
			xmlData.GetFieldByName("CompetitionSeasonID", out CompetitionSeasonID);
			xmlData.GetFieldByName("LowestRanking", out LowestRanking);
			xmlData.GetFieldByName("TopRanking", out TopRanking);
			xmlData.GetFieldByName("RewardID", out RewardID);
			xmlData.GetFieldByName("RewardNumber", out RewardNumber);
		}
	}

    #region 获取首位的奖励
    /// <summary>
    /// Returns the RewardID and RewardNumber text of the first row, in table order, for the season
    /// whose LowestRanking is exactly "1". Both entries stay empty when no row matches.
    /// </summary>
    public static string[] GetFirstRewardForSeasonId(int seasonId)
    {
        string[] strs = new string[] { string.Empty,string.Empty };
        for (int i = 0; i < ExlDataMgr.KnockoutAward.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.KnockoutAward.GetRowByIndex(i);
            int currentSeasonId = int.Parse(row.GetRowField(CompetitionSeasonID).ToString());
            if (currentSeasonId == seasonId && row.GetRowField(LowestRanking).ToString().Equals("1"))
            {
                strs[0] = row.GetRowField(RewardID).ToString();
                strs[1] = row.GetRowField(RewardNumber).ToString();
                break;
            }
        }
        return strs;
    }
    #endregion

    //获取某赛季的奖励列表
    #region 获取某赛季的奖励列表
    public static List<ExlRow> GetRewardListForSeasonId(int seasonId) 
    {
        // Collects every row of the season in table order; the list is empty when the season has
        // no rows.
        List<ExlRow> list = new List<ExlRow>();
        for (int i = 0; i < ExlDataMgr.KnockoutAward.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.KnockoutAward.GetRowByIndex(i);
            int currentSeasonId = int.Parse(row.GetRowField(CompetitionSeasonID).ToString());
            if (currentSeasonId == seasonId)
            {
                list.Add(row);
            }
        }
        return list;
    }
    #endregion

    #region 获取当前记录的奖励
    /// <summary>
    /// Pairs the nth '|'-separated id with the nth count, so ids "5|7" and counts "10|2" give
    /// {5:10, 7:2}. The count text must have at least as many parts as the id text. int.Parse
    /// throws on non-numeric parts, and Dictionary.Add throws on a repeated id.
    /// </summary>
    public static Dictionary<int, int> GetReward(int orderId)
    {
        Dictionary<int, int> reword = new Dictionary<int, int>();
        ExlRow row = ExlDataMgr.KnockoutAward.GetRowById(orderId);

        string str = string.Empty;
        if (row != null)
        {
            str = row.GetRowField(RewardID).ToString();
        }
        string[] idGroup = str.Split('|');

        string rewardNum = string.Empty;
        if (row != null)
        {
            rewardNum = row.GetRowField(RewardNumber).ToString();
        }
        string[] NumGroup = rewardNum.Split('|');

        for (int i = 0; i < idGroup.Length; i++)
        {
            reword.Add(int.Parse(idGroup[i]), int.Parse(NumGroup[i]));
        }
        return reword;
    }
    #endregion
}
