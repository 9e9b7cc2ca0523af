/*
 * Shows one reward tier of a boss ranking table: a title built from the row's RankingRange and up
 * to three reward slots. The rank numbers are wrapped in text formats before the title is built.
 * The slots are hidden first, then filled in order from the row's three reward IDs.
 */
using net_pb;
using UnityEngine;


public class WorldBossRankItem : MonoBehaviour
{
	
	public UILabel title;

	public ActivityRewardItemList RewardItemList1;
	public ActivityRewardItemList RewardItemList2;
	public ActivityRewardItemList RewardItemList3;

	private int index;

	/// <summary>
	/// RankingRange is comma-separated. A range such as "4,10" gives the two formatted ends joined
	/// by "~" plus text 2733. Equal ends or a single value show only the first. The comparison runs
	/// on the formatted strings.
	/// </summary>
	public void InitForWorldBoss(ExlRow line)
	{
		var temp = line.GetRowField(ExlField_BossRank.RankingRange).ToString();
		string[] ranks = temp.Split(new char[]{','});
		FormatNum(ranks);
		if (ranks.Length >= 2 && ranks[0] != ranks[1])
		{
			title.text = ranks[0] + "~" + ranks[1] + " " + ExlDataMgr.GetText(2733);
		}
		else
		{
			title.text = ranks[0] + " " + ExlDataMgr.GetText(2733);
		}
				
		int ag10 = (int)line.GetRowField(ExlField_BossRank.RewardID_1);
		int ag20 = (int)line.GetRowField(ExlField_BossRank.RewardID_2);
		int ag30 = (int)line.GetRowField(ExlField_BossRank.RewardID_3);

		int ag11 = (int)line.GetRowField(ExlField_BossRank.RewardNUM_1);
		int ag21 = (int)line.GetRowField(ExlField_BossRank.RewardNUM_2);
		int ag31 = (int)line.GetRowField(ExlField_BossRank.RewardNUM_3);
		RewardItemList1.gameObject.SetActive(false);
		RewardItemList2.gameObject.SetActive(false);
		RewardItemList3.gameObject.SetActive(false);
		// Slots are filled only when the first reward ID is positive. Each ID other than -1 takes
		// the next free slot, so a -1 as the second ID moves the third reward into slot 2. The
		// type is always 7.
		if (ag10 > 0)
		{
			index = 1;
			if (ag10 != -1)
			{
				AddItemLest(index,7, ag10, ag11);
				index++;
			}
			if (ag20 != -1)
			{
				AddItemLest(index,7, ag20, ag21);
				index++;
			}
			if (ag30 != -1)
			{
				AddItemLest(index, 7,ag30, ag31);
				index++;
			}
			
		}
	}

	/// <summary>
	/// Formats in place: "1", "2" and "3" each use their own text (133–135), and any other value
	/// uses text 136, with the number as the argument.
	/// </summary>
	private void FormatNum(string[] ranks)
	{
		for (int i = 0; i < ranks.Length; i++)
		{
			if (ranks[i] == "1")
			{
				ranks[i] = string.Format(ExlDataMgr.GetText(133),ranks[i]);
			}
			else if (ranks[i] == "2")
			{
				ranks[i] = string.Format(ExlDataMgr.GetText(134),ranks[i]);
			}
			else if (ranks[i] == "3")
			{
				ranks[i] = string.Format(ExlDataMgr.GetText(135),ranks[i]);
			}
			else
			{
				ranks[i] = string.Format(ExlDataMgr.GetText(136),ranks[i]);
			}
		}
	}
	
	/// <summary>
	/// index picks slot 1, 2 or 3. ag2 of 0 shows the first AllianceGift whose QualityID equals
	/// ag1, with "× 1". Otherwise RewardTools gives the icon and name. IDs 10001–10011 except 10010
	/// show "× 1", and others show ag3 through GameCoinUtil.
	/// </summary>
	private void AddItemLest(int index,int ag1, long ag2 = 0, int ag3 = 0)
	{
		ActivityRewardItemList targetList = null;
		if (index == 1)
		{
			targetList = RewardItemList1;
		}
		else if (index == 2)
		{
			targetList = RewardItemList2;
		}
		else if (index == 3)
		{
			targetList = RewardItemList3;
		}
		targetList.gameObject.SetActive(true);
		if (ag2 == 0)
		{
			targetList.Init(ExlField_AllianceGift.GetGiftIcon(GetgiftID(ag1)),ExlField_AllianceGift.GetGiftName(GetgiftID(ag1)),"× 1" , ag2);
		}
		else
		{
			if (ag2 > 10000 && ag2 <= 10011 && ag2 != 10010)
			{
				targetList.Init(RewardIcon(ag1, ag2, ag3), RewardText(ag1, ag2, ag3), "× 1", ag2);
			}
			else
			{
				targetList.Init(RewardIcon(ag1, ag2, ag3), RewardText(ag1, ag2, ag3), "× " + GameCoinUtil.ToQianFenHaoString(ag3), ag2);
			}
		}
	}
    private string RewardText(int type, long arg1, int arg2)
    {
        return RewardTools.GetRewardNameLab(new PBReward()
        {
            type = type,
            arg1 = arg1,
            arg2 = arg2
        });
    }
    private string RewardIcon(int type, long arg1, int arg2)
    {
        return RewardTools.GetRewardIconPath(new PBReward()
        {
            type = type,
            arg1 = arg1,
            arg2 = arg2
        });
    }

	/// <summary>
	/// Linear scan of AllianceGift for the first row whose QualityID equals type; returns 0 when no
	/// row matches.
	/// </summary>
	private int GetgiftID(int type)
	{
		for (int i = 0; i <= ExlDataMgr.AllianceGift.GetRowCount(); i++)
		{
			ExlRow line = ExlDataMgr.AllianceGift.GetRowByIndex(i);
			if ( line != null && (int)line.GetRowField(ExlField_AllianceGift.QualityID) == type)
			{
				return (int)line.GetRowField(ExlField_AllianceGift.GiftID);
			}
		}
		return 0;
	}


}
