/*
 * Maps the BOSSReward table's columns to static indexes and, for a given boss, finds the reward
 * row whose base-level range covers the player's current CVBase building level.
 * GetRewardLineByBossID scans rows in index order and returns the first one whose BossID matches
 * and whose BaseLV text "min,max" brackets that level, or null if none does.
 */
using UnityEngine;

public class ExlField_BOSSReward : MonoBehaviour
{
	public static readonly int ID;
	public static readonly int BossID;
	public static readonly int BaseLV;
	public static readonly int Kill_ID;
	public static readonly int Kill_NUM;
	public static readonly int Hit_ID_1;
	public static readonly int Hit_NUM_1;
	public static readonly int Hit_ID_2;
	public static readonly int Hit_NUM_2;
	public static readonly int Hit_ID_3;

	static ExlField_BOSSReward()
	{
		ExlData Data = ExlDataMgr.BOSSReward; if (Data == null) return;
		Data.GetFieldByName("ID", out ID);
		Data.GetFieldByName("BossID", out BossID);
		Data.GetFieldByName("BaseLV", out BaseLV);
		Data.GetFieldByName("Kill_ID", out Kill_ID);
		Data.GetFieldByName("Kill_NUM", out Kill_NUM);
		Data.GetFieldByName("Hit_ID_1", out Hit_ID_1);
		Data.GetFieldByName("Hit_NUM_1", out Hit_NUM_1);
		Data.GetFieldByName("Hit_ID_2", out Hit_ID_2);
		Data.GetFieldByName("Hit_NUM_2", out Hit_NUM_2);
		Data.GetFieldByName("Hit_ID_3", out Hit_ID_3);
	}


	public static ExlRow GetRewardLineByBossID(int bossid)
	{
		// This local hides the static BaseLV index, which is why the column read below names
		// ExlField_BOSSReward.BaseLV in full.
		int BaseLV = Game.CityMgr.BuildLevel(BuildingType.CVBase);
		for (int i = 0; i <= ExlDataMgr.BOSSReward.GetRowCount(); i++)
		{
			ExlRow line = ExlDataMgr.BOSSReward.GetRowByIndex(i);
			if (line != null)
			{
				if ((int)line.GetRowField(BossID) == bossid)
				{
					var limlist = line.GetRowField(ExlField_BOSSReward.BaseLV).ToString();
					string[] arry2 = limlist.Split(',');
					if (arry2.Length == 2)
					{
						// Both bounds are inclusive: with BaseLV "5,10", a level of 5, 7 or 10
						// returns the row and 11 does not; text without exactly one comma is
						// skipped.
						if (int.Parse(arry2[0]) <= BaseLV
						&& int.Parse(arry2[1]) >= BaseLV)
						{
							return line;
						}
					}
				}
			}
		}
		return null;
	
	}
}
