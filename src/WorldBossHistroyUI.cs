/*
 * Window listing past world boss kills. InitWorldBossHistroyUI sends the request. The reply comes
 * through S2CWorldBossHistroyEve, which is subscribed only while the window is enabled.
 * ShowAllHistroy then builds a header row plus one row per boss under the table. Rows stay in
 * ItemList across openings: OnEnable hides them, and each reply reactivates what it needs and
 * creates the rest.
 */
using net_pb;
using System;
using UnityEngine;
using System.Collections.Generic;


public class WorldBossHistroyUI : ComponentBase
{
	public UILabel Title;
	public UIScrollView SV;
	public UITable table;


	private int WorldBossID;
	/// <summary>
	/// Pool of data rows only. The header lives in TitleUI, so SetAllFalse never hides it.
	/// </summary>
	List<WorldBossHistroyItem> ItemList = new List<WorldBossHistroyItem>();
	GameObject WorldBossHistroyItemPrefab;
	WorldBossHistroyItem TitleUI;
	private void Awake ()
	{
		WorldBossHistroyItemPrefab = GameAssetCache.LoadPrefab("Prefabs/WorldBoss/WorldBossHistroyItem", false, true, true) as GameObject;
	}
	private void OnEnable()
	{
		SetAllFalse();
		Title.text = ExlDataMgr.GetText(2706);
		Singleton<Game>.Instance.S2CWorldBossHistroyEve += ShowAllHistroy;
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.S2CWorldBossHistroyEve -= ShowAllHistroy;
	}

	private void SetAllFalse()
	{
		for (int i = 0; i < ItemList.Count; i++)
		{
			ItemList[i].gameObject.SetActive(false);
		}
	}
	public void InitWorldBossHistroyUI(int worldbossID)
	{
		WorldBossID = worldbossID;
		GameSendMsg.GetWorldBossHistroy(worldbossID);
	}

	private void ShowAllHistroy(PBAllWorldBoss info)
	{
		// The header is created and filled once, on the first reply, and is kept afterwards.
		if (TitleUI == null)
		{
			GameObject tempgo = NGUITools.AddChild (table.gameObject, WorldBossHistroyItemPrefab);
			TitleUI = tempgo.GetComponent<WorldBossHistroyItem>();
			TitleUI.InitWorldBossHistroyItem(ExlDataMgr.GetText(2000368),ExlDataMgr.GetText(2000369),ExlDataMgr.GetText(2000370));
		}
		int bossCount = info.worldBosses.Count;

		for (int i = 0; i < bossCount; i++)
		{
			int BossID = info.worldBosses[i].gdId;
			string BossName = ExlField_WorldBoss.GetWorldBossName(BossID);
			string killername = info.worldBosses[i].killerName;
			// A boss with an empty killer name whose endTime, in seconds, is already before server
			// time gets text 2000359 instead. A boss still running keeps the empty name.
			if (killername == string.Empty && info.worldBosses[i].endTime < Game.GetServerTimeMilliseconds()/1000)
			{
				killername = ExlDataMgr.GetText(2000359);	
			}
			string showtime = DateTimeExtend.ToTimeFormatString(info.worldBosses[i].endTime,3);

			if ( i < ItemList.Count )
			{
				if (!ItemList[i].gameObject.activeSelf)
				{
					ItemList[i].gameObject.SetActive(true);
				}
				// Passes the 0-based i, so rows 1, 3, … show the Back stripe.
				ItemList[i].InitWorldBossHistroyItem(BossName,killername,showtime,i);
			}
			else
			{
				GameObject tempgo = NGUITools.AddChild (table.gameObject, WorldBossHistroyItemPrefab);
				var item = tempgo.GetComponent<WorldBossHistroyItem>();
				item.InitWorldBossHistroyItem(BossName,killername,showtime,i);
				ItemList.Add(item);
			}
		}
		// Runs after all rows are created or reactivated, since either changes the table layout.
		table.RepositionLate();
	}

	public void CloseWindows()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}
}
