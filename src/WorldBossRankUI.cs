/*
 * Window listing reward tiers for a world boss or an alliance boss. Both init methods hide every
 * pooled row, then walk a rank table and take a row from GetFreeReward for each line that matches
 * the boss. Rows are reused across calls and created only when the pool runs out.
 */
using System.Collections.Generic;
using UnityEngine;


public class WorldBossRankUI : ComponentBase
{
	public UILabel Title;
	public UILabel Tips;
	public UIScrollView SV;
	public UITable Table;
	GameObject RankPrefab;

	List<WorldBossRankItem> RankItemList = new List<WorldBossRankItem>();
	private void Awake()
	{
		RankPrefab = GameAssetCache.LoadPrefab("Prefabs/WorldBoss/WorldBossRankItem", false, true, true) as GameObject;
	}

	public void CloseWindows()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}
	public void InitWorldBossRankUI(int gdID)
	{
		Title.text = ExlDataMgr.GetText(2000382);
		Tips.text = ExlDataMgr.GetText(2000366);
		for ( int i = 0; i < RankItemList.Count; i++)
		{
			RankItemList[i].gameObject.SetActive(false);
		}

		// The caller's gdID is mapped to the boss ID that BossRank rows are keyed by.
		int bossid = ExlField_WorldBoss.GetBossIDById(gdID);

		for ( int i = 0; i <= ExlDataMgr.BossRank.GetRowCount(); i++)
		{
			ExlRow line = ExlDataMgr.BossRank.GetRowByIndex(i);
			if ( line != null && (int)line.GetRowField(ExlField_BossRank.BossID) == bossid)
			{
				WorldBossRankItem ui = GetFreeReward();
				
				// Names are "Item" plus the table index padded to two digits: 7 gives "Item07".
				// They follow table order while the index stays below 100.
				if (i < 10)
				{
					ui.gameObject.name = "Item0" + i;
				}
				else
				{
					ui.gameObject.name = "Item" + i;
				}
				ui.InitForWorldBoss(line);
			}
		}
		// Repositions after all rows are active, so table and scroll view fit the new row count.
		Table.RepositionLate();
		SV.RepositionLate();
	}


	/// <summary>
	/// Activates and returns the first inactive pooled row. The init methods hide all rows first,
	/// so rows are handed out in list order. When none is free, a new row is added under Table and
	/// kept in the pool.
	/// </summary>
	private WorldBossRankItem GetFreeReward()
	{
		for (int i = 0; i < RankItemList.Count; i++)
		{
			if (RankItemList[i] != null && !RankItemList[i].gameObject.activeSelf)
			{
				RankItemList[i].gameObject.SetActive(true);
				return RankItemList[i];
			}
		}
		GameObject tempgo = NGUITools.AddChild(Table.gameObject, RankPrefab);
		var item = tempgo.GetComponent<WorldBossRankItem>();
		RankItemList.Add(item);
		return item;
	}

	/// <summary>
	/// Reads AllianceBossRank and matches BossPartID directly against bossid, with a different tip
	/// text. Its rows still go through InitForWorldBoss, which reads them with ExlField_BossRank
	/// fields.
	/// </summary>
	public void InitAllianceBossRankUI(int bossid)
	{
		Title.text = ExlDataMgr.GetText(2000382);
		Tips.text = ExlDataMgr.GetText(2001386);
		for ( int i = 0; i < RankItemList.Count; i++)
		{
			RankItemList[i].gameObject.SetActive(false);
		}

		for ( int i = 0; i <= ExlDataMgr.AllianceBossRank.GetRowCount(); i++)
		{
			ExlRow line = ExlDataMgr.AllianceBossRank.GetRowByIndex(i);
			if ( line != null && (int)line.GetRowField(ExlField_AllianceBossRank.BossPartID) == bossid)
			{
				WorldBossRankItem ui = GetFreeReward();
				
				if (i < 10)
				{
					ui.gameObject.name = "Item0" + i;
				}
				else
				{
					ui.gameObject.name = "Item" + i;
				}
				ui.InitForWorldBoss(line);
			}
		}
		Table.RepositionLate();
		SV.RepositionLate();
	}

}
