/*
 * Resolves the EpicQuest table's columns and reads a quest's reward data by id. Reward_Type and
 * Reward_NUM hold '|'-separated lists, and each getter picks one position from its list.
 */
using UnityEngine;

public class ExlField_EpicQuest
{
	
	public static readonly int EpicQuestID;
	public static readonly int EpicGroup;
	public static readonly int EpicGroupName;
	public static readonly int Sort;
	public static readonly int If_Now;
	public static readonly int EpicQuestName;
	public static readonly int EpicQuestType;
	public static readonly int ReferralguideType;
	public static readonly int Referralguide;
	public static readonly int Arg1;
	public static readonly int Arg2;
	public static readonly int Reward_Type;
	public static readonly int Reward_ID;
	public static readonly int Reward_NUM;
	public static readonly int EmpireID;
	
	static ExlField_EpicQuest()
	{
		ExlData exlData = ExlDataMgr.EpicQuest;
		if (exlData != null)
		{
			exlData.GetFieldByName("EpicQuestID", out EpicQuestID);
			exlData.GetFieldByName("EpicGroup", out EpicGroup);
			exlData.GetFieldByName("EpicGroupName", out EpicGroupName);
			exlData.GetFieldByName("Sort", out Sort);
			exlData.GetFieldByName("If_Now", out If_Now);
			exlData.GetFieldByName("EpicQuestName", out EpicQuestName);
			exlData.GetFieldByName("EpicQuestType", out EpicQuestType);
			exlData.GetFieldByName("ReferralguideType", out ReferralguideType);
			exlData.GetFieldByName("Referralguide", out Referralguide);
			exlData.GetFieldByName("Arg1", out Arg1);
			exlData.GetFieldByName("Arg2", out Arg2);
			exlData.GetFieldByName("Reward_Type", out Reward_Type);
			exlData.GetFieldByName("Reward_ID", out Reward_ID);
			exlData.GetFieldByName("Reward_NUM", out Reward_NUM);
			exlData.GetFieldByName("EmpireID", out EmpireID);
		}
	}

    /// <summary>
    /// Type 1 and Type 2 pick the first and second entries, and any other Type picks the third. For
    /// example, "3|7|9" gives 7 for Type 2 and 9 for Type 0. A list with fewer entries than the
    /// chosen position throws IndexOutOfRangeException, and a missing row gives 0.
    /// </summary>
    public static int GetResSortByTaskID(int id,int Type)
    {
        ExlRow er = ExlDataMgr.EpicQuest.GetRowById(id);
        if (er != null)
        {
            string s = er.GetRowField(Reward_Type).ToString();
            string[] rewardTypes = s.Split('|');
            if (Type == 1)
                return int.Parse(rewardTypes[0]);
            else if (Type == 2)
                return int.Parse(rewardTypes[1]);
            else
                return int.Parse(rewardTypes[2]);
        }
        return 0;
    }

    /// <summary>
    /// Applies the same position rule as GetResSortByTaskID to Reward_NUM, so two calls with the
    /// same Type read the entries at the same position in both lists.
    /// </summary>
    public static int GetResCountByTaskID(int id, int Type)
    {
        ExlRow er = ExlDataMgr.EpicQuest.GetRowById(id);
        if (er != null)
        {
            string s = er.GetRowField(Reward_NUM).ToString();
            string[] rewardCounts = s.Split('|');
            if (Type == 1)
                return int.Parse(rewardCounts[0]);
            else if (Type == 2)
                return int.Parse(rewardCounts[1]);
            else
                return int.Parse(rewardCounts[2]);
        }
        return 0;
    }

	
}
