/*
 * Drives a cross-server activity window. On enable it resets to the solo reward table and requests
 * the activity time. It picks a tier from the manager's world server, using 3 when that is 0, and
 * builds the view through InitCrossServerWindow, which runs again on every cross-world activity
 * update event. The copied activity state decides the time label and countdown, and whether the
 * three first-place reward slots created in Awake are filled. Area buttons set WarZone and refill
 * those slots from MeleeRank or MeleeGroupRank rows, depending on ClossServerActivityType. The
 * transfer button either joins through an item-use window or, after checks and a confirmation,
 * sends a leave request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class CrossServerWindow : ComponentBase
{
	/// <summary>
	/// Loaded in Awake and instantiated three times by InitFristReward.
	/// </summary>
	private GameObject RewardListPrefab;

	private GameObject ScoreChild;

	public UIRadioButton[] CompetitionAreaBtns;

	public UILabel TimeLabel;

	public UIButton TransFerBtn;

	public UISprite[] TransFerBtnBgs;

	public UILabel TransFerBtnLabel;

	public UITable RewardParent;

	/// <summary>
	/// Snapshot of the manager's state taken in InitCrossServerWindow; SetTimeLabel and RefreshSV
	/// read this copy, not the manager.
	/// </summary>
	private MeleeActivityEnum CrossState;

	public UILabel TransformLabel;

	/// <summary>
	/// Prefix that the countdown coroutine puts before the remaining time on every frame.
	/// </summary>
	private string StateString = string.Empty;

	/// <summary>
	/// Handle of the running countdown, kept so SetTimeLabel can stop it before starting another.
	/// </summary>
	private Coroutine countDownRoutine;

	/// <summary>
	/// Selected tier, compared with the Tier column of the rank tables; the first, second and third
	/// area buttons set 3, 4 and 5.
	/// </summary>
	private int WarZone = 3;

	/// <summary>
	/// The three slots created once in Awake; slots 0 to 2 receive the row's RewardID_1 to
	/// RewardID_3 with their amounts.
	/// </summary>
	private List<ActivityRewardItemList> RewardList = new List<ActivityRewardItemList>();

	/// <summary>
	/// 1 selects MeleeRank rows, any other value MeleeGroupRank rows; it is also passed to the
	/// reward and history windows.
	/// </summary>
	private int ClossServerActivityType = 1;

	private void Awake()
	{
		// Both prefabs must be loaded before InitFristReward runs, since it instantiates
		// RewardListPrefab.
		RewardListPrefab = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityRewardList") as GameObject;
		ScoreChild = GameAssetCache.LoadPrefab("Prefabs/CrossServer/CrossScoreItem") as GameObject;
		InitFristReward();
	}

	private void OnEnable()
	{
		// Each enable starts back on type 1, so a toggle from the previous opening is not kept.
		ClossServerActivityType = 1;
		SetTransformLabel();
		Game.CrossServerMgr.SendGetCorssServerTime();
		WarZone = Game.CrossServerMgr.CurrentWorldServer;
		// A world server value of 0 falls back to tier 3, the first area button.
		if (WarZone == 0)
		{
			WarZone = 3;
		}
		InitCrossServerWindow();
		// Subscribing after the first build means later update events rebuild the window;
		// OnDisable removes the handler so a hidden window is not refreshed.
		Singleton<Game>.Instance.OnS2CCrossWorldActivityUpdateEve += InitCrossServerWindow;
		// The label that toggles between the two reward tables is only visible when the manager's
		// alliance rank check passes.
		if (Game.CrossServerMgr.IfOpenAllianceRank())
		{
			TransformLabel.gameObject.SetActive(true);
		}
		else
		{
			TransformLabel.gameObject.SetActive(false);
		}
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.OnS2CCrossWorldActivityUpdateEve -= InitCrossServerWindow;
	}

	/// <summary>
	/// Builds a row title from the bracketed alliance tag, the role name and the server land name.
	/// For example, tag "ABC" and name "Bob" give "(ABC)Bob" followed by the land name; an empty
	/// tag adds no brackets, and a null ranker leaves the item untouched.
	/// </summary>
	private void SetText(CrossScoreItem item, int index, PBRanker info)
	{
		if (info == null)
		{
			return;
		}
		string allianceTag = info.aliance_tag;
		if (allianceTag.Length > 0)
		{
			allianceTag = "(" + allianceTag + ")";
		}
		string title = allianceTag + info.role_name + WorldLandName.GetFromServer(info.role_id);
		item.InitScoreItem(title, GameCoinUtil.ToQianFenHaoString(info.value), index, isMine: false);
	}

	public void InitCrossServerWindow()
	{
		// The state is copied first because the time label and the reward refresh below both read
		// CrossState.
		CrossState = Game.CrossServerMgr.CrossState;
		SetTimeLabel();
		InitActivityUI();
		SetTransBtn();
	}

	private void InitActivityUI()
	{
		// The button is re-enabled on every rebuild; its label text is set afterwards by
		// SetTransBtn.
		SetTransFerBtn(cantransfer: true);
		ClickBtn();
	}

	private void ClickBtn()
	{
		// Outside cross server the first area is always shown; inside, the stored WarZone picks
		// the button. A value outside 3 to 5 matches no case and changes nothing.
		switch ((!Game.CrossServerMgr.IsCrossServer) ? 3 : WarZone)
		{
		case 3:
			ClickT1Btn();
			break;
		case 4:
			ClickT2Btn();
			break;
		case 5:
			ClickT3Btn();
			break;
		}
	}

	private void SetTransFerBtn(bool cantransfer)
	{
		// Disabled buttons get black backgrounds and enabled ones white.
		TransFerBtn.isEnabled = cantransfer;
		for (int i = 0; i < TransFerBtnBgs.Length; i++)
		{
			TransFerBtnBgs[i].color = ((!cantransfer) ? Color.black : Color.white);
		}
	}

	private void InitFristReward()
	{
		// Creates exactly three slots once per window lifetime; every later refresh reuses them
		// instead of creating new ones.
		for (int i = 0; i < 3; i++)
		{
			GameObject rewardObj = NGUITools.AddChild(RewardParent.gameObject, RewardListPrefab);
			rewardObj.name = "Reward100" + i;
			ActivityRewardItemList rewardItem = rewardObj.GetComponent<ActivityRewardItemList>();
			RewardList.Add(rewardItem);
		}
		RewardParent.RepositionLate();
	}

	private void SetTimeLabel()
	{
		if (countDownRoutine != null)
		{
			StopCoroutine(countDownRoutine);
			countDownRoutine = null;
		}
		// A state not listed here keeps the previous StateString and still starts a countdown.
		switch (CrossState)
		{
		case MeleeActivityEnum.Unshow:
			// In the Unshow state only the text is shown, with no countdown, so the method returns
			// early.
			StateString = ExlDataMgr.GetText(2000423);
			TimeLabel.text = StateString;
			return;
		case MeleeActivityEnum.show:
			StateString = ExlDataMgr.GetText(2698);
			break;
		case MeleeActivityEnum.Start:
			StateString = ExlDataMgr.GetText(2699);
			break;
		case MeleeActivityEnum.End:
			StateString = ExlDataMgr.GetText(2000422);
			break;
		}
		// Any earlier countdown is stopped above, so only one coroutine writes TimeLabel.
		countDownRoutine = StartCoroutine(SetTimeLabelCountDown());
	}

	private void SetTransBtn()
	{
		if (Game.CrossServerMgr.IsCrossServer)
		{
			TransFerBtnLabel.text = ExlDataMgr.GetText(2000427);
		}
		else
		{
			TransFerBtnLabel.text = ExlDataMgr.GetText(2000426);
		}
	}

	private IEnumerator SetTimeLabelCountDown()
	{
		// Reads the remaining seconds once and counts down by real frame time, so a later change
		// to CountDowm does not affect a running countdown. If the value starts at zero or below,
		// the loop never runs and TimeLabel keeps its earlier text.
		float countdown = Game.CrossServerMgr.CountDowm;
		while (countdown > 0f)
		{
			countdown -= RealTime.deltaTime;
			// The cast truncates, so 90.7 seconds left is shown as 90.
			TimeLabel.text = StateString + " " + DateTimeExtend.ToSmartTimeFormatString((int)countdown);
			yield return 1;
		}
	}

	public void ClickTransferBtn()
	{
		// The same button leaves when already in cross server and joins otherwise, matching the
		// label chosen in SetTransBtn.
		if (Game.CrossServerMgr.IsCrossServer)
		{
			ExitCrossServer();
		}
		else
		{
			JoinCrossServerActivity();
		}
	}

	public void JoinCrossServerActivity()
	{
		// Joining goes through an item-use window for item 215; the join request is sent only from
		// its callback, UserItem.
		ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle");
		if (componentBase == null)
		{
			return;
		}
		ItemSingle itemSingle = (ItemSingle)(object)componentBase;
		int iD = 215;
		object param = null;
		string functionName = "Use Item";
		int userCount = 0;
		string targetType = "Target";
		itemSingle.InitItemSingle(iD, UserItem, param, functionName, userCount, targetType);
	}

	private void UserItem(object msg)
	{
		// Sends the join request and shows a loading overlay for 3 seconds while the server
		// answers.
		GameSendMsg.C2SJoinUniverseWar(JoinKing.Melee);
		LittleLoading.Open(3f);
	}

	public void ExitCrossServer()
	{
		// Leaving is refused with a message while any battle march is out or any StayLongth
		// reinforcement is counted; only after both checks is confirmation asked.
		if (Game.MyMarchListMgr.MyBattleMarchInfoList.Count > 0)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127061);
			return;
		}
		if (Game.DockMgr.GetAllReinforcesArmy(DockType.StayLongth) > 0)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-16022);
			return;
		}
		MessageCase messageCase = new MessageCase();
		// The leave request is sent only if the user confirms, through ConfirmExitCrossServer.
		messageCase.Show(ExlDataMgr.GetText(2000433), WorldUIMain.Instance.CenterCityUI, ConfirmExitCrossServer);
	}

	private void ConfirmExitCrossServer(object obj)
	{
		GameSendMsg.C2SLeaveUniverseWar(JoinKing.Melee);
		LittleLoading.Open(3f);
	}

	public void ClickT1Btn()
	{
		// Selects the first area: only button 0 is set on and passed 0 to ChangeRadioButton, the
		// others get 1, then the rewards are refreshed.
		WarZone = 3;
		CompetitionAreaBtns[0].Set(true);
		CompetitionAreaBtns[1].Set(false);
		CompetitionAreaBtns[2].Set(false);
		Singleton<Game>.Instance.ChangeRadioButton(0, CompetitionAreaBtns[0].gameObject, 120);
		Singleton<Game>.Instance.ChangeRadioButton(1, CompetitionAreaBtns[1].gameObject, 120);
		Singleton<Game>.Instance.ChangeRadioButton(1, CompetitionAreaBtns[2].gameObject, 120);
		RefreshSV();
	}

	public void ClickT2Btn()
	{
		// Same as ClickT1Btn for the second area, tier 4.
		WarZone = 4;
		CompetitionAreaBtns[0].Set(false);
		CompetitionAreaBtns[1].Set(true);
		CompetitionAreaBtns[2].Set(false);
		Singleton<Game>.Instance.ChangeRadioButton(1, CompetitionAreaBtns[0].gameObject, 120);
		Singleton<Game>.Instance.ChangeRadioButton(0, CompetitionAreaBtns[1].gameObject, 120);
		Singleton<Game>.Instance.ChangeRadioButton(1, CompetitionAreaBtns[2].gameObject, 120);
		RefreshSV();
	}

	public void ClickT3Btn()
	{
		// Same as ClickT1Btn for the third area, tier 5.
		WarZone = 5;
		CompetitionAreaBtns[0].Set(false);
		CompetitionAreaBtns[1].Set(false);
		CompetitionAreaBtns[2].Set(true);
		Singleton<Game>.Instance.ChangeRadioButton(1, CompetitionAreaBtns[0].gameObject, 120);
		Singleton<Game>.Instance.ChangeRadioButton(1, CompetitionAreaBtns[1].gameObject, 120);
		Singleton<Game>.Instance.ChangeRadioButton(0, CompetitionAreaBtns[2].gameObject, 120);
		RefreshSV();
	}

	private void RefreshSV()
	{
		// Slots are only filled in Start or End; in Unshow or show they keep whatever they held.
		if (CrossState == MeleeActivityEnum.Start || CrossState == MeleeActivityEnum.End)
		{
			InitFristRewardDetail();
		}
	}

	private void InitFristRewardDetail()
	{
		// Scans the chosen table for rows whose Tier equals WarZone and whose RankingRange upper
		// bound is 1, such as "1,1". It loads their three rewards into the slots, and if several
		// rows match, the last one wins.
		if (ClossServerActivityType == 1)
		{
			for (int i = 0; i <= ExlDataMgr.MeleeRank.GetRowCount(); i++)
			{
				ExlRow rankRow = ExlDataMgr.MeleeRank.GetRowByIndex(i);
				if (rankRow != null && (int)rankRow.GetRowField(ExlField_MeleeRank.Tier) == WarZone)
				{
					string rankingRange = rankRow.GetRowField(ExlField_MeleeRank.RankingRange).ToString();
					string[] rangeBounds = rankingRange.Split(',');
					// int.Parse throws if the second bound is not a number; ranges without exactly
					// one comma are skipped.
					if (rangeBounds.Length == 2 && int.Parse(rangeBounds[1]) == 1)
					{
						int rewardId1 = (int)rankRow.GetRowField(ExlField_MeleeRank.RewardID_1);
						int rewardId2 = (int)rankRow.GetRowField(ExlField_MeleeRank.RewardID_2);
						int rewardId3 = (int)rankRow.GetRowField(ExlField_MeleeRank.RewardID_3);
						int rewardNum1 = (int)rankRow.GetRowField(ExlField_MeleeRank.RewardNUM_1);
						int rewardNum2 = (int)rankRow.GetRowField(ExlField_MeleeRank.RewardNUM_2);
						int rewardNum3 = (int)rankRow.GetRowField(ExlField_MeleeRank.RewardNUM_3);
						if (RewardList.Count >= 3)
						{
							InitRewardDetail(RewardList[0], 7, rewardId1, rewardNum1);
							InitRewardDetail(RewardList[1], 7, rewardId2, rewardNum2);
							InitRewardDetail(RewardList[2], 7, rewardId3, rewardNum3);
						}
					}
				}
			}
		}
		else
		{
			// Same scan over MeleeGroupRank, used whenever the type is not 1.
			for (int j = 0; j <= ExlDataMgr.MeleeGroupRank.GetRowCount(); j++)
			{
				ExlRow groupRankRow = ExlDataMgr.MeleeGroupRank.GetRowByIndex(j);
				if (groupRankRow == null || (int)groupRankRow.GetRowField(ExlField_MeleeGroupRank.Tier) != WarZone)
				{
					continue;
				}
				string rankingRange = groupRankRow.GetRowField(ExlField_MeleeGroupRank.RankingRange).ToString();
				string[] rangeBounds = rankingRange.Split(',');
				if (rangeBounds.Length == 2 && int.Parse(rangeBounds[1]) == 1)
				{
					int groupRewardId1 = (int)groupRankRow.GetRowField(ExlField_MeleeGroupRank.RewardID_1);
					int groupRewardId2 = (int)groupRankRow.GetRowField(ExlField_MeleeGroupRank.RewardID_2);
					int groupRewardId3 = (int)groupRankRow.GetRowField(ExlField_MeleeGroupRank.RewardID_3);
					int groupRewardNum1 = (int)groupRankRow.GetRowField(ExlField_MeleeGroupRank.RewardNUM_1);
					int groupRewardNum2 = (int)groupRankRow.GetRowField(ExlField_MeleeGroupRank.RewardNUM_2);
					int groupRewardNum3 = (int)groupRankRow.GetRowField(ExlField_MeleeGroupRank.RewardNUM_3);
					if (RewardList.Count >= 3)
					{
						InitRewardDetail(RewardList[0], 7, groupRewardId1, groupRewardNum1);
						InitRewardDetail(RewardList[1], 7, groupRewardId2, groupRewardNum2);
						InitRewardDetail(RewardList[2], 7, groupRewardId3, groupRewardNum3);
					}
				}
			}
		}
	}

	private void InitRewardDetail(ActivityRewardItemList item, int ag1, int ag2, int ag3)
	{
		// Ids above 10000 up to 10011, except 10010, show the amount as "1"; all others show ag3
		// formatted by ToQianFenHaoString. ag1 goes to PBReward.type, ag2 to arg1 and ag3 to arg2.
		if (ag2 > 10000 && ag2 <= 10011 && ag2 != 10010)
		{
			item.Init(RewardIcon(ag1, ag2, ag3), RewardText(ag1, ag2, ag3), "1", ag2, fromworldboss: false);
		}
		else
		{
			item.Init(RewardIcon(ag1, ag2, ag3), RewardText(ag1, ag2, ag3), GameCoinUtil.ToQianFenHaoString(ag3), ag2, fromworldboss: false);
		}
	}

	private string RewardText(int type, long arg1, int arg2)
	{
		// Wraps the values in a PBReward so RewardTools can resolve the name; RewardIcon does the
		// same for the icon path.
		PBReward reward = new PBReward
		{
			type = type,
			arg1 = arg1,
			arg2 = arg2
		};
		return RewardTools.GetRewardNameLab(reward);
	}

	private string RewardIcon(int type, long arg1, int arg2)
	{
		PBReward reward = new PBReward
		{
			type = type,
			arg1 = arg1,
			arg2 = arg2
		};
		return RewardTools.GetRewardIconPath(reward);
	}

	public void ClickTitleTips()
	{
		// Both tip buttons use the same helper and differ only in text and vertical offset.
		DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2000425), base.gameObject, new Vector3(-275f, -40f));
	}

	public void ClickReawardTips()
	{
		DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2000432), base.gameObject, new Vector3(-275f, 66f));
	}

	public void ClickRank()
	{
	}

	public void ClickAllReward()
	{
		if (WarZone != 0)
		{
			// Opens the full reward list for the current tier and table type.
			ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityRewardInformation");
			((ActivityRewardInformation)(object)componentBase).InitCrossServerReward(WarZone, ClossServerActivityType);
		}
	}

	public void ClickHistroy()
	{
		// The history window gets the same tier and table type as the reward slots.
		ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityHistroyDetail");
		((ActivityHistroyDetai)(object)componentBase).InitCrossServerHistroy(WarZone, ClossServerActivityType);
	}

	public void ClickClose()
	{
		WorldUIMain.Instance.CloseWindowsBase();
	}

	private void SetTransformLabel()
	{
		if (TransformLabel != null)
		{
			if (ClossServerActivityType == 1)
			{
				// The [u] and [/u] tags are NGUI underline markup around the text.
				TransformLabel.text = "[u]" + ExlDataMgr.GetText(2000628) + "[/u]";
			}
			else
			{
				TransformLabel.text = "[u]" + ExlDataMgr.GetText(2000629) + "[/u]";
			}
		}
	}

	public void ClickTransLabelBtn()
	{
		// Toggles between 1 and 2, then redraws the label and slots; unlike RefreshSV, this fills
		// the slots whatever CrossState is.
		if (ClossServerActivityType == 1)
		{
			ClossServerActivityType = 2;
		}
		else
		{
			ClossServerActivityType = 1;
		}
		SetTransformLabel();
		InitFristRewardDetail();
	}
}
