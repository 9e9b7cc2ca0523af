/*
 * Resolves the EmpireQuest table's column indices and provides per-quest lookups by id: group,
 * weak-guide step, referral guide text and translated description. GetAllTaskIdBySection instead
 * scans the whole table and collects the ids of quests whose Sort is within a limit, keyed by a
 * running index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExlField_EmpireQuest
{

    public static readonly int EmpireQuestID;
    public static readonly int Sort;
    public static readonly int EmpireQuestName;
    public static readonly int EmpireQuestDescription;
    public static readonly int EmpireQuestType;
    public static readonly int EmpireQuestGroup;
    public static readonly int Referralguide;
    public static readonly int QuestIcon;
    public static readonly int Arg1;
    public static readonly int Arg2;
    public static readonly int Arg3;
    public static readonly int RewardGold;
    public static readonly int RewardEnergy;
    public static readonly int RewardOil;
    public static readonly int RewardUranium;
    public static readonly int RewardHeroXP;
    public static readonly int RewardPower;
    public static readonly int RewardItem;
    public static readonly int Num;
    public static readonly int EmpireQuestName2;
    public static readonly int Quest_Qua;
    public static readonly int WeakGuide;
    
    static ExlField_EmpireQuest()
    {
        ExlData exlData = ExlDataMgr.EmpireQuest;
        if (exlData != null)
        {
            exlData.GetFieldByName("EmpireQuestID", out EmpireQuestID);
            exlData.GetFieldByName("Sort", out Sort);
            exlData.GetFieldByName("EmpireQuestName", out EmpireQuestName);
            exlData.GetFieldByName("EmpireQuestDescription", out EmpireQuestDescription);
            exlData.GetFieldByName("EmpireQuestType", out EmpireQuestType);
            exlData.GetFieldByName("EmpireQuestGroup", out EmpireQuestGroup);
            exlData.GetFieldByName("Referralguide", out Referralguide);
            exlData.GetFieldByName("QuestIcon", out QuestIcon);
            exlData.GetFieldByName("Arg1", out Arg1);
            exlData.GetFieldByName("Arg2", out Arg2);
            exlData.GetFieldByName("Arg3", out Arg3);
            exlData.GetFieldByName("RewardGold", out RewardGold);
            exlData.GetFieldByName("RewardEnergy", out RewardEnergy);
            exlData.GetFieldByName("RewardOil", out RewardOil);
            exlData.GetFieldByName("RewardUranium", out RewardUranium);
            exlData.GetFieldByName("RewardHeroXP", out RewardHeroXP);
            exlData.GetFieldByName("RewardPower", out RewardPower);
            exlData.GetFieldByName("RewardItem", out RewardItem);
            exlData.GetFieldByName("Num", out Num);
            exlData.GetFieldByName("EmpireQuestName2", out EmpireQuestName2);
            exlData.GetFieldByName("Quest_Qua", out Quest_Qua);
            exlData.GetFieldByName("WeakGuide", out WeakGuide);
        }
    }

    /// <summary>
    /// Returns 0 when the id has no row.
    /// </summary>
    public static int GetGroup(int id)
    {
        ExlRow er = ExlDataMgr.EmpireQuest.GetRowById(id);
        if (er != null)
        {
            return (int)er.GetRowField(EmpireQuestGroup);
        }
        return 0;
    }

    /// <summary>
    /// WeakGuide holds ids separated by '|', and index picks one of them; an index past the end
    /// falls back to the last id. For example, "301|302|303" gives 302 for index 1 and 303 for
    /// index 5. A missing row or an empty cell gives 0.
    /// </summary>
    public static int GetWeakGuideID(int id,int index=0)
    {
        ExlRow er=ExlDataMgr.EmpireQuest.GetRowById(id);
        if (er!=null)
        {
            string WG = er.GetRowField(WeakGuide).ToString();
            if (string.IsNullOrEmpty(WG))
            {
                return 0;
            }
            string[] WGS = WG.Split('|');
            if (WGS.Length > index)
            {
                return int.Parse(WGS[index]);
            }
            else
            {
                // An empty cell has already returned 0 above, so it never reaches this parse.
                return int.Parse(WGS[WGS.Length - 1]);
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the raw Referralguide cell, or "0" when the id has no row.
    /// </summary>
    public static string GetReferralguide(int id)
    {
        ExlRow er = ExlDataMgr.EmpireQuest.GetRowById(id);
        if (er != null)
        {
            return er.GetRowField(Referralguide).ToString();
        }
        return "0";

    }

    /// <summary>
    /// The description cell is used as a key for ExlDataMgr.GetTranslation.
    /// </summary>
    public static string GetEpicQuestDesByID(int id)
    {
        ExlRow er = ExlDataMgr.EmpireQuest.GetRowById(id);
        if (er != null)
        {
            return ExlDataMgr.GetTranslation( er.GetRowField(EmpireQuestDescription).ToString()) ;
        }
        return string.Empty;
    }

    /// <summary>
    /// Keys run 0, 1, 2 and so on in table order over the kept rows, so the dictionary works like a
    /// list. For example, Sort values 1, 3 and 2 with taskLong 2 give {0: id of the first row, 1:
    /// id of the third row}.
    /// </summary>
    public static Dictionary<int, int> GetAllTaskIdBySection(int taskLong)
    {
        Dictionary<int, int> AllID = new Dictionary<int, int>();
        int index = 0;
        int count = ExlDataMgr.EmpireQuest.GetRowCount();
        for (int i = 0; i < count; i++)
        {
            ExlRow er = ExlDataMgr.EmpireQuest.GetRowByIndex(i);
            if (er != null)
            {
                int sort = (int)er.GetRowField(Sort);
                if (sort <= taskLong)
                {
                    int taskID = (int)er.GetRowField(EmpireQuestID);
                    // index advances only when a row is added, so Add never meets a duplicate key.
                    AllID.Add(index, taskID);
                    index++;
                }
            }
        }
        return AllID ;
    }
}
