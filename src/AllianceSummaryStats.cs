/*
 * Shows an alliance's summary statistics and ranking positions as rows in an NGUI table.
 * InitAllianceStatInfo stores the layout flag, opens a loading indicator and sends the request.
 * The response arrives through the AllianceStatInfo event, which is handled only while the
 * component is enabled. InitAllianceSummaryStats then hides every row and fills one row per
 * RoleStats table row marked Show_Alliance, plus one per Stats row marked Alliance_Rank. Rows come
 * from a pool kept in totalList, so the table has to be repositioned after each fill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class AllianceSummaryStats : ComponentBase {
	public GameObject UIGrideObj;
	public GameObject UIGrideTitle1;
	public GameObject UIGrideTitle2;
	List<RoleAttrbuteList> totalList = new List<RoleAttrbuteList>();
	/// <summary>
	/// Set by InitAllianceStatInfo and read when the response arrives: 0 sets the small title and
	/// picks the Alliance row prefab, while any other value picks the Other prefab.
	/// </summary>
	private int curAllianceFlag;
	GameObject Prefab;

	void Awake() {

	}

	void OnEnable() {
		// Subscribing here and unsubscribing in OnDisable means a response that arrives while the
		// window is inactive is dropped and leaves the loading indicator open.
		Singleton<Game>.Instance.AllianceStatInfo += InitAllianceSummaryStats;
	}

	void OnDisable() {
		Singleton<Game>.Instance.AllianceStatInfo  -= InitAllianceSummaryStats;
	}

	// Use this for initialization
	void Start () {
	
	}

	public void InitAllianceStatInfo( long allianceId, int countryId, int allianceFlag = 0) {
		curAllianceFlag = allianceFlag;
		if (curAllianceFlag == 0){
			gameObject.GetComponentInChildren<CommonUITitleSmall> ().Init (ExlDataMgr.GetText (124));
		}
		LittleLoading.Open();
		GameSendMsg.AllianceStatInfo (allianceId, countryId);
	}

	void InitAllianceSummaryStats () {
		LittleLoading.Close ();
		// Hiding every row first lets the fill reactivate only as many rows as this response
		// needs; leftover rows from an earlier fill stay hidden.
		for (int i = 0; i < UIGrideObj.transform.childCount; i++) {
			UIGrideObj.transform.GetChild(i).gameObject.SetActive(false);
		}
		UIGrideTitle1.SetActive (true);
		UIGrideTitle2.SetActive (true);
		if (curAllianceFlag == 0) {
			// Prefab is only used when the pool has no hidden row, so rows already in the pool are
			// reused with whichever prefab created them.
			Prefab = (GameObject)GameAssetCache.LoadPrefab ("Prefabs/RoleAttrbutePrefab/RoleAttrbuteListAlliance");
		} else  {
			Prefab = (GameObject)GameAssetCache.LoadPrefab ("Prefabs/RoleAttrbutePrefab/RoleAttrbuteListOther");
		}
		int RecordNum = 1;
		// The index runs up to and including GetRowCount, and any index for which GetRowByIndex
		// returns null is skipped by the check below.
		for (int i = 0; i <= ExlDataMgr.RoleStats.GetRowCount (); i++) {
			ExlRow line = ExlDataMgr.RoleStats.GetRowByIndex (i);
			if (line != null && (int)line.GetRowField (ExlField_RoleStats.Show_Alliance) == 1) {
				RoleAttrbuteList roleAttrbuteList = GetFreeAttruteList();
				// Names are zero-padded to three digits, for example 1 becomes "AllianceStats001".
				// Rank rows start at 101, so their names follow the stat rows' names while there
				// are fewer than 100 stat rows.
				roleAttrbuteList.name = "AllianceStats" + string.Format("{0:d3}", RecordNum);
				AllianceStatValue(roleAttrbuteList, line, RecordNum);
				RecordNum++;
			}
		}

		int RankNum = 101;
		for (int i = 0; i < ExlDataMgr.Stats.GetRowCount(); i++) {
			ExlRow line =  ExlDataMgr.Stats.GetRowByIndex(i);
			// Alliance_Rank is parsed from its string form, and only the value 1 adds a rank row.
			if (int.Parse(line.GetRowField(ExlField_Stats.Alliance_Rank).ToString()) == 1 ) {
				RoleAttrbuteList roleAttrbuteList = GetFreeAttruteList();
				roleAttrbuteList.name = "AllianceStats" + string.Format("{0:d3}", RankNum);
				// AllianceRanking is keyed by StatsID. A found entry shows the stored position
				// with flag true; a missing one passes zeros and falls back to placeholder text.
				if (Game.AlliancesMgr.AllianceRanking.ContainsKey(int.Parse(line.GetRowField(ExlField_Stats.StatsID).ToString()))) { 
					AllianceRankValue(roleAttrbuteList, int.Parse(line.GetRowField(ExlField_Stats.StatsID).ToString()), Game.AlliancesMgr.AllianceRanking[int.Parse(line.GetRowField(ExlField_Stats.StatsID).ToString())], RankNum, line, true);
				}else {
					AllianceRankValue(roleAttrbuteList, 0, 0, RankNum, line);
				}
				RankNum++;
			}
		}
		UIGrideObj.gameObject.GetComponent<UITable>().Reposition();
	}
	
	/// <summary>
	/// Reactivates and returns the first hidden pooled row. Only when none is hidden does it
	/// instantiate Prefab under UIGrideObj and add the new row to the pool, so Prefab must already
	/// be loaded.
	/// </summary>
	RoleAttrbuteList GetFreeAttruteList() {
		for (int i = 0; i < totalList.Count; i++) {
			if (totalList[i] != null && totalList[i].gameObject.activeSelf == false) {
				totalList[i].gameObject.SetActive(true);
				return totalList[i];
			}
		}
		
		GameObject listObj = NGUITools.AddChild(UIGrideObj,Prefab);
		RoleAttrbuteList list = listObj.GetComponent<RoleAttrbuteList>();
		totalList.Add(list);
		return (list);
	}


	/// <summary>
	/// The row background alternates on the parity of Index: even values get "TY-gonggongdi1" and
	/// odd values get "TY_wenzidi1". The value is looked up in AllianceSummaryStats by the row's
	/// StatsID.
	/// </summary>
	void AllianceStatValue(RoleAttrbuteList list, ExlRow line, int Index) {
		if (Index%2 == 0) {
			list.AttrbuteBg.GetComponent<UISprite>().spriteName = "TY-gonggongdi1";
		} else {
			list.AttrbuteBg.GetComponent<UISprite>().spriteName = "TY_wenzidi1";

		}
		list.AttrbuteName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleStats.StatsName).ToString());
		int statId = (int)line.GetRowField (ExlField_RoleStats.StatsID);
		if (Game.AlliancesMgr.AllianceSummaryStats.ContainsKey (statId)) {
			list.AttrbuteNum.text = GameCoinUtil.ToQianFenHaoString (Game.AlliancesMgr.AllianceSummaryStats[statId]);
			//搬运胜率保留2位小数
			if (statId == 7) {
				// Stat 7 is replaced by stat 1 / (stat 1 + stat 2), rounded to two places. For
				// example, 3 and 1 give 0.75, and a zero sum shows "0". Keys 1 and 2 are read by
				// indexer, so they must be present whenever 7 is.
				if (Game.AlliancesMgr.AllianceSummaryStats [1] + Game.AlliancesMgr.AllianceSummaryStats [2] == 0) {
					list.AttrbuteNum.text = "0";
				} else {
					list.AttrbuteNum.text = Math.Round(1f * Game.AlliancesMgr.AllianceSummaryStats[1] / (Game.AlliancesMgr.AllianceSummaryStats [1] + Game.AlliancesMgr.AllianceSummaryStats [2]),2).ToString();
				}
			}
			//强攻征服关获得胜率保留2位小数
			else if (statId == 13) {
				// Stat 13 is (stat 9 + stat 10) / (stat 11 + stat 12). For example, 2, 1, 4 and 2
				// give 3/6 = 0.5. Here a zero denominator shows "1" instead of "0".
				if (Game.AlliancesMgr.AllianceSummaryStats [11] + Game.AlliancesMgr.AllianceSummaryStats [12] == 0) {
					list.AttrbuteNum.text = "1";
				} else {
					list.AttrbuteNum.text = Math.Round(1f * (Game.AlliancesMgr.AllianceSummaryStats [9] + Game.AlliancesMgr.AllianceSummaryStats [10]) / (Game.AlliancesMgr.AllianceSummaryStats [11] + Game.AlliancesMgr.AllianceSummaryStats [12]),2).ToString();
				}
			}
			//精英野怪胜利率
			else if (statId == 35) {
				// Stat 35 is stat 33 / (stat 33 + stat 34), rounded to two places, and a zero sum
				// shows "0".
				if (Game.AlliancesMgr.AllianceSummaryStats [33] + Game.AlliancesMgr.AllianceSummaryStats [34] == 0) {
					list.AttrbuteNum.text = "0";
				} else {
					list.AttrbuteNum.text = Math.Round(1f * Game.AlliancesMgr.AllianceSummaryStats[33] / (Game.AlliancesMgr.AllianceSummaryStats [33] + Game.AlliancesMgr.AllianceSummaryStats [34]),2).ToString();
				}
			}
			//使用时间数
			else if (statId == 31) {
				// Stat 31 is truncated to int and shown with ToSmartTimeFormatString instead of
				// the plain number.
				list.AttrbuteNum.text = ((int)Game.AlliancesMgr.AllianceSummaryStats [statId]).ToSmartTimeFormatString();
			}
		} else {
			// A stat missing from the dictionary shows "0".
			list.AttrbuteNum.text = "0";
		}
	}

	/// <summary>
	/// With flag true, the name comes from GetNameByStatsID (or the text "null" when that is empty)
	/// and the number is value + 1, so a stored 0 displays as 1. With flag false, the table row's
	/// translated name and text 3405 are shown.
	/// </summary>
	void AllianceRankValue(RoleAttrbuteList list, int key, int value, int index, ExlRow row, bool flag = false) {
		if (index%2 == 0) {
			list.AttrbuteBg.GetComponent<UISprite>().spriteName = "TY-gonggongdi1";
		} else {
			list.AttrbuteBg.GetComponent<UISprite>().spriteName = "TY_wenzidi1";
			
		}
		if (flag) {
			list.AttrbuteName.text = string.IsNullOrEmpty (ExlField_Stats.GetNameByStatsID (key).ToString ()) ? "null" : ExlField_Stats.GetNameByStatsID (key).ToString ();
			list.AttrbuteNum.text =  GameCoinUtil.ToQianFenHaoString (value+1);
		} else  {
			list.AttrbuteName.text = ExlDataMgr.GetTranslation (row.GetRowField (ExlField_Stats.StatsName).ToString ());
			list.AttrbuteNum.text = ExlDataMgr.GetText (3405);
		}
	}

	public void OnClickClose() {
        WorldUIMain.Instance.CloseWindowsBase(null);
	}

}
