/*
 * Lists alliance time-help requests together with a daily loyalty progress bar and a help-all
 * button. While enabled, a deletion event rebuilds the whole list through InitTimeHelp, and a
 * new-help event appends one row. Rows are pooled in totalTimeList: a rebuild hides them all and
 * GetFreeMsgList reactivates them before instantiating more. After each change the UITable and its
 * parent UIScrollView are repositioned so the layout matches the active rows.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class AllianceTimeHelp : ComponentBase {

	public GameObject TimeHelpParents;
	public UILabel LoyaltyExp;
	public UISlider LoyaltySlider;
	public UIButton HelpAllBtn;
	public UILabel HelpAllBtnLabel;
	GameObject timeHelpPerfab;
	List<AllianceTimeHelpList> totalTimeList = new List<AllianceTimeHelpList>();

	void Awake () {
		gameObject.GetComponentInChildren<CommonUITitleSmall> ().Init (ExlDataMgr.GetText (121));
	}
	void OnEnable () {
		Singleton<Game>.Instance.AllianceHelpTimeDeleteInfo += InitTimeHelp;
		Singleton<Game>.Instance.AllianceHelpTimeNew += HandleAllianceHelpTimeNew;
		// Building here shows the current helps right away, without waiting for an event.
		InitTimeHelp ();
	}

	void OnDisable () {
		Singleton<Game>.Instance.AllianceHelpTimeDeleteInfo -= InitTimeHelp;
		Singleton<Game>.Instance.AllianceHelpTimeNew -= HandleAllianceHelpTimeNew;
	}

	void Update () {
	}

	/// <summary>
	/// A new help is appended without clearing the list, and unlike InitTimeHelp it has no end_time
	/// check.
	/// </summary>
	void HandleAllianceHelpTimeNew (PBAllianceHelpInfo helpInfo)
	{
		AllianceInitLoyaltySlider();
		HelpAllBtnState ();
		CreatHelpTimeObj (helpInfo);
		TimeHelpParents.GetComponent<UITable> ().Reposition ();
		TimeHelpParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();
	}

	/// <summary>
	/// Clears the tranform.
	/// </summary>
	void ClearTranform() {
		if (TimeHelpParents.transform.childCount > 0) {
			for (int i = 0; i < TimeHelpParents.transform.childCount; i++) {
				TimeHelpParents.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Helps the state of all button.
	/// </summary>
	void HelpAllBtnState () {
		bool helpAllflag = false;
		// Help-all is enabled when at least one help belongs to a role other than the client's;
		// otherwise it is disabled and its label greyed.
		foreach (PBAllianceHelpInfo helpInfo in Game.AlliancesMgr.AllianceInfo.helps) {
			if (helpInfo.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id) {
				helpAllflag = true;
				break;
			}
		}
		if (helpAllflag) {
			HelpAllBtn.isEnabled = true;
			HelpAllBtnLabel.color = new Color(1f, 1f, 1f);
		} else {
			HelpAllBtn.isEnabled = false;
			HelpAllBtnLabel.color = new Color(142f/255f, 142f/255f, 142f/255f);
		}
	}

	void AllianceInitLoyaltySlider () {
		// The bar is today's DayCount[1] over arg3 of GameConfig entry 12. For example, 300 over
		// 1000 shows "300/1000" and a value of 0.3.
		int dayExp = Game.DayCountMgr.DayCount [1];
		int espMax = int.Parse (ExlField_GameConfig.GetArg3 (12).ToString ());
		LoyaltyExp.text = GameCoinUtil.ToQianFenHaoString (dayExp) + "/" + GameCoinUtil.ToQianFenHaoString (espMax);
		LoyaltySlider.value = dayExp / (float)espMax;
	}

	void CreatHelpTimeObj (PBAllianceHelpInfo timeHelp) {
		AllianceTimeHelpList msglist = GetFreeMsgList (timeHelp);
		msglist.InitTimeHelpList (timeHelp);
	}

	AllianceTimeHelpList GetFreeMsgList(PBAllianceHelpInfo timeHelp) {
		foreach (AllianceTimeHelpList list in totalTimeList) {
			if (( null != list) && (false == list.gameObject.activeSelf)) {
				list.gameObject.SetActive(true);
				return list;
			}
		}
		if (null == timeHelpPerfab) {
			timeHelpPerfab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceTimeHelpList");
		}
		GameObject msg = NGUITools.AddChild(TimeHelpParents, timeHelpPerfab);
		// Own requests get the prefix "a" and others get "b", so own requests' names sort first.
		// The name is set only when a row is created, so a reused row keeps its earlier name.
		if (timeHelp.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id) {
			msg.name = "aAllianceHelp" + timeHelp.role_id;
		} else {
			msg.name = "bAllianceHelp" + timeHelp.role_id;
		}
		if (null == msg) {
			Debug.LogError("msglist is null");
		}
		AllianceTimeHelpList list_item = msg.GetComponent<AllianceTimeHelpList>();
		totalTimeList.Add(list_item);
		return list_item;
	}

	/// <summary>
	/// Inits the time help.
	/// </summary>
	void InitTimeHelp () {
		ClearTranform ();
		AllianceInitLoyaltySlider ();
		HelpAllBtnState ();
		foreach (PBAllianceHelpInfo helpInfo in Game.AlliancesMgr.AllianceInfo.helps) {
			// Server time is converted from milliseconds to seconds to compare with end_time;
			// helps that have already ended get no row.
			long serverTime = Game.GetServerTimeMilliseconds() / 1000;
			if (helpInfo.end_time > serverTime) {
				CreatHelpTimeObj(helpInfo);
			}
		}
		TimeHelpParents.GetComponent<UITable> ().Reposition ();
		TimeHelpParents.transform.parent.GetComponent<UIScrollView>().RepositionLate();

	}

	void ClickHelpAll () {
		// Sends zeros for role, queue, index and user with 1 as the last argument, whereas a row's
		// own button sends its ids with 0.
		GameSendMsg.AllianceHelpTime (0, 0, 0, 0, 1);
	}

	void ClickInformation () {
        WorldUIMain.Instance.OpenUIWindowBase ("Prefabs/Alliance/AllianceTimeHelpInfo", 0, 0);
	}
}
