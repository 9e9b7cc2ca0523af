/*
 * Drives the quest window's four tabs: empire, daily, alliance and VIP. Enabling the window always
 * lands on the empire tab, subscribes to the game's mission, progress, alliance and VIP events,
 * and redraws the check marks and red dots; disabling unsubscribes the same handlers. The daily,
 * alliance and VIP tabs share one DailyQuestListMgr, loaded with type 2, 4 or 3, while the empire
 * tab shows EmpireQuestListMgr. The alliance and VIP tabs open only when the player is in an
 * alliance or has VIP active; otherwise a join prompt or the VIP window opens, and the tab
 * remembered in OldState stays selected.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class QuestMainUIMgr : ComponentBase
{
    public GameObject EmpireCheck;
    public GameObject DailyCheck;
    public GameObject AllianceCheck;
    public GameObject VIPCheck;
    
    /// <summary>
    /// Tab buttons in the order empire, daily, alliance, VIP; button i belongs to State i+1, and
    /// every tab method indexes 0 to 3 directly.
    /// </summary>
    public GameObject[] Buttons;
    /// <summary>
    /// Red dots for the daily, alliance and VIP tabs at indices 0, 1 and 2.
    /// </summary>
    public GameObject[] RedPoints;
    public EmpireQuestListMgr EmpireQuest;
    public DailyQuestListMgr DailyQuest;

    /// <summary>
    /// Filled by SetEmpireDate from the empire quest row chosen as the next quest.
    /// </summary>
    private int QuestType;
    private string arg1;
	private int arg2;
	private int arg3;

    // 1帝国任务,2每日任务,3联盟任务,4VIP任务
    private int State;
    // 取消联盟VIP没有加入的任务时
    private int OldState;

    public CommonUITitle titles;

    /// <summary>
    /// Language changes are subscribed for the object's whole life, unlike the quest events, so the
    /// title text updates even while the window is hidden.
    /// </summary>
    private void Awake()
    {
        titles.Init(ExlDataMgr.GetText(2300), ExlField_StrategyId.GetUIToStrategyId("QuestMainUI"), false);
        titles.RenameCloseBtn();

        Singleton<Game>.Instance.ChangeLanguageEvt += RefreshLanguage;
    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt -= RefreshLanguage;
    }

    // 刷新语言
    private void RefreshLanguage()
    {
        if (titles != null)
        {
            titles.TitleLab.text = ExlDataMgr.GetText(2300);
        }
    }

    /// <summary>
    /// Asks the scroll view that holds the empire grid to reposition late; the daily, alliance and
    /// VIP tab switches call this after changing which list is active.
    /// </summary>
    private void InitStart()
    {
        EmpireQuest.Grid.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
    }

    /// <summary>
    /// Resetting State and OldState to 1 here means an alliance or VIP tab tried on an earlier
    /// visit is not reopened by JoinAlliance or InitVip.
    /// </summary>
    private void OnEnable()
    {
        Buttons[0].GetComponent<UIRadioButton>().Set(true);
        Buttons[1].GetComponent<UIRadioButton>().Set(false);
        Buttons[2].GetComponent<UIRadioButton>().Set(false);
        Buttons[3].GetComponent<UIRadioButton>().Set(false);

        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 123);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 122);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 121);

        EmpireQuest.gameObject.SetActive(true);
        DailyQuest.gameObject.SetActive(false);

        RefreshData();

        State = 1;
        OldState = 1;
			
		// Handlers attach only while the window is enabled, and OnDisable removes the same seven.
		Singleton<Game>.Instance.DailyMissionEvt += HandleDailyMissionEvt;
		Singleton<Game>.Instance.DailyMissionRespEvt += HandleDailyMissionRespEvt;
		Singleton<Game>.Instance.MainMissionRespEvt += HandleMainMissionRespEvt;
		Singleton<Game>.Instance.RefreshMissionEvt += HandleRefreshMissionEvt;
        Singleton<Game>.Instance.UpdateQuestProgressEvt += ReSetProgress;
        Singleton<Game>.Instance.AllianceJoinOrCreate += JoinAlliance;
        Singleton<Game>.Instance.VIPTime += InitVip;


        RefreshData();

        SetEmpireDate();
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.MainMissionRespEvt -= HandleMainMissionRespEvt;
        Singleton<Game>.Instance.DailyMissionEvt -= HandleDailyMissionEvt;
        Singleton<Game>.Instance.DailyMissionRespEvt -= HandleDailyMissionRespEvt;
        Singleton<Game>.Instance.RefreshMissionEvt -= HandleRefreshMissionEvt;
        Singleton<Game>.Instance.UpdateQuestProgressEvt -= ReSetProgress;
        Singleton<Game>.Instance.AllianceJoinOrCreate -= JoinAlliance;
        Singleton<Game>.Instance.VIPTime -= InitVip;
    }

    /// <summary>
    /// Picks the next empire quest: among the first quest of each unfinished chain, the lowest Sort
    /// wins, and quests of type 1020 or 1026 qualify only when the PirateData level for their Arg1
    /// id reaches ExlField_PirateRnd's minimum level. For chain heads with Sort 40, 25 (type 1020,
    /// level too low) and 30, minSort goes 40, stays 40, then becomes 30. 999999 marks that nothing
    /// qualified.
    /// </summary>
    private void SetEmpireDate()
    {
        int minSort = 999999;

        foreach (List<EmpireQuest> EmpireQuestChain in Game.QuestMgr.EmpireQuestUnfinished)
        {
            // Empty chains are skipped.
            if (!EmpireQuestChain.Count.Equals(0))
            {
                EmpireQuest TempEmpireQuest = EmpireQuestChain[0];

                if((int)(ExlDataMgr.EmpireQuest.GetRowById(TempEmpireQuest.id).GetRowField(ExlField_EmpireQuest.Sort)) < minSort
                    && (int)(ExlDataMgr.EmpireQuest.GetRowById(TempEmpireQuest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType)) != 1020 
                    && (int)(ExlDataMgr.EmpireQuest.GetRowById(TempEmpireQuest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType)) != 1026
                    )
                {
                    minSort = (int)(ExlDataMgr.EmpireQuest.GetRowById(TempEmpireQuest.id).GetRowField(ExlField_EmpireQuest.Sort));
                }
                else if ((int)(ExlDataMgr.EmpireQuest.GetRowById(TempEmpireQuest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType)) == 1020 ||
                    (int)(ExlDataMgr.EmpireQuest.GetRowById(TempEmpireQuest.id).GetRowField(ExlField_EmpireQuest.EmpireQuestType)) == 1026)
                {
                    if ((int)(ExlDataMgr.EmpireQuest.GetRowById(TempEmpireQuest.id).GetRowField(ExlField_EmpireQuest.Sort)) < minSort)
                    {
                        // For these two types Arg1 is parsed as an id into the PirateData table.
                        int t = int.Parse(ExlDataMgr.EmpireQuest.GetRowById(TempEmpireQuest.id).GetRowField(ExlField_EmpireQuest.Arg1).ToString());

                        int templvl = ExlField_PirateData.GetLvByID(t);
                        int openlvl = ExlField_PirateRnd.GetMinLevel();

                        if (templvl >= openlvl)
                        {
                            minSort = (int)(ExlDataMgr.EmpireQuest.GetRowById(TempEmpireQuest.id).GetRowField(ExlField_EmpireQuest.Sort));
                        }
                    }
                }
            }
        }

        // Runs only when a candidate was found; otherwise the arg fields keep their previous
        // values.
        if (minSort != 999999)
        {
            EmpireQuest nextQuest = new EmpireQuest();

            // Scans the whole table for the row with that Sort; if several rows share it, the last
            // one wins.
            for (int i = 0; i < ExlDataMgr.EmpireQuest.GetRowCount(); i++)
            {
                if ((int)(ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.Sort)) == minSort)
                {
                    nextQuest.id = (int)(ExlDataMgr.EmpireQuest.GetRowByIndex(i).GetRowField(ExlField_EmpireQuest.EmpireQuestID));
                }
            }

            nextQuest.state = EmpireQuestState.Common;

            ExlRow OneItem = ExlDataMgr.EmpireQuest.GetRowById(nextQuest.id);

            arg1 = OneItem.GetRowField(ExlField_EmpireQuest.Arg1).ToString();
            arg2 = (int)(OneItem.GetRowField(ExlField_EmpireQuest.Arg2));
            arg3 = (int)(OneItem.GetRowField(ExlField_EmpireQuest.Arg3));
            string QuestIcon = ((string)(OneItem.GetRowField(ExlField_EmpireQuest.QuestIcon)));
            QuestType = ((int)(OneItem.GetRowField(ExlField_EmpireQuest.EmpireQuestType)));
        }
    }
   
    /// <summary>
    /// A progress update of any type recomputes the next empire quest; the type argument is not
    /// read.
    /// </summary>
    private void ReSetProgress(int type)
    {
        SetEmpireDate();
    }

    /// <summary>
    /// State 3 means the alliance tab was the last one clicked, even if the player had no alliance
    /// then, so joining or creating one reopens it with the list loaded.
    /// </summary>
    private void JoinAlliance()
    {
        if (State == 3)
        {
            OnAllianceQuestBtnClick();
        }       
    }

    /// <summary>
    /// Reruns the VIP tab click only when VIP is now active and the VIP tab was the last one
    /// clicked.
    /// </summary>
    private void InitVip()
    {
        // VIP不变情况下能进到这个界面就加载VIPQUEST
        if (Game.VIPMgr.GetifActive())
        {
            if (State == 4)
            {
                OnVIPQuestBtnClick();
            }
        }
    }

    private void HandleRefreshMissionEvt(S2CRefreshMission info)
    {
        RefreshData();
    }

    private void HandleMainMissionRespEvt(S2CMissionInfo info)
    {
        RefreshData();
    }

    private void HandleDailyMissionRespEvt(S2CDailyMissionInfo info) 
	{
		RefreshData ();
	}

	private void HandleDailyMissionEvt(S2CDailyMission info) 
	{
		RefreshData ();
	}

	/// <summary>
	/// All four mission events end here; only the tab badges are redrawn, not the quest lists.
	/// </summary>
	private void RefreshData()
	{
		ResetCheckSprite ();
	}

    /// <summary>
    /// The empire tab shows its check mark when any empire quest is finished; the other three show
    /// theirs when ShouldSetTrue finds a reward ready. A tab without a check mark may get its red
    /// dot instead, subject to SetRedPoint's own conditions.
    /// </summary>
    private void ResetCheckSprite()
    {
        // Dots are cleared first so a tab that no longer qualifies loses its dot.
        SetAllRedPointFalse();

        if (Game.QuestMgr.EmpireQuestFinished.Count > 0)
        {
            EmpireCheck.SetActive(true);
        }
        else
        {
            EmpireCheck.SetActive(false);
        }    

        if (ShouldSetTrue(Game.QuestMgr.dailyMissionList))
        {
            DailyCheck.SetActive(true);
        }
        else
        {
            DailyCheck.SetActive(false);

            if (ShouldSetRed(Game.QuestMgr.dailyMissionList))
            {
                SetRedPoint(0);
            }
        }

        if (ShouldSetTrue(Game.QuestMgr.AllianceMissionList))
        {
            AllianceCheck.SetActive(true);
        }
        else
        {
            AllianceCheck.SetActive(false);

            if (ShouldSetRed(Game.QuestMgr.AllianceMissionList))
            {
                SetRedPoint(1);
            }
        }

        if (ShouldSetTrue(Game.QuestMgr.VIPMissionList))
        {
            VIPCheck.SetActive(true);
        }
        else
        {
            VIPCheck.SetActive(false);

            if (ShouldSetRed(Game.QuestMgr.VIPMissionList))
            {
                SetRedPoint(2);
            }
        }
    }

    private void SetAllRedPointFalse()
    {
        for (int i = 0; i < RedPoints.Length; i++)
        {
            if (RedPoints[i] && RedPoints[i].activeSelf)
            {
                RedPoints[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// No dot for an empty mission list, and the alliance dot also needs the player to be in an
    /// alliance.
    /// </summary>
    private void SetRedPoint(int index)
    {
        if (index == 0 && Game.QuestMgr.dailyMissionList.Count == 0)
        {
            return;
        }
        if (index == 1)
        {
            if (!Game.AlliancesMgr.AllianceState)
            {
                return;
            }
            if (Game.QuestMgr.AllianceMissionList.Count == 0)
            {
                return;
            }
        }
        if (index == 2 && Game.QuestMgr.VIPMissionList.Count == 0)
        {
            return;
        }

        // Guards against a RedPoints array with fewer entries than the index.
        if (index < RedPoints.Length)
        {
            RedPoints[index].gameObject.SetActive(true);
        }
    }

    // 返回未完成数量
    private int countUnfinishedQuest(List<S2CDailyMissionInfo> list)
    {
        int result = 0;

        foreach (S2CDailyMissionInfo item in list)
        {
            if (item.state == 0)
            {
                ++result;
            }
        }

        return result;
    }

    // 是否有任务已可领奖
    private bool ShouldSetTrue(List<S2CDailyMissionInfo> list)
    {
        // Returns true at the first mission whose state is 2; an empty list gives false.
        foreach (S2CDailyMissionInfo item in list)
        {
            if (item.state == 2)
            {
                return true;
            }
        }
        return false;
    }

    private bool ShouldSetRed(List<S2CDailyMissionInfo> list)
    {
        return true;
    }

    /// <summary>
    /// The selected tab gets ChangeRadioButton(0, ..., 120) and each other tab 1 with its own
    /// number; this tab reloads no list and skips InitStart.
    /// </summary>
    public void OnEmpireQuestBtnClick()
    {
        State = 1;
        OldState = 1;

        Buttons[0].GetComponent<UIRadioButton>().Set(true);
        Buttons[1].GetComponent<UIRadioButton>().Set(false);
        Buttons[2].GetComponent<UIRadioButton>().Set(false);
        Buttons[3].GetComponent<UIRadioButton>().Set(false);

        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[0], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 123);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 122);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 121);

        EmpireQuest.gameObject.SetActive(true);
        DailyQuest.gameObject.SetActive(false);
    }

    public void OnDailyQuestBtnClick()
    {
        State = 2;
        OldState = 2;

        Buttons[0].GetComponent<UIRadioButton>().Set(false);
        Buttons[1].GetComponent<UIRadioButton>().Set(true);
        Buttons[2].GetComponent<UIRadioButton>().Set(false);
        Buttons[3].GetComponent<UIRadioButton>().Set(false);

        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 124);
        Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[1], 120);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 122);
        Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 121);

        EmpireQuest.gameObject.SetActive(false);
        DailyQuest.gameObject.SetActive(true);
        // The daily tab loads the shared list with type 2.
        DailyQuest.InitByType(2);
        InitStart();
    }

    /// <summary>
    /// State becomes 3 whichever branch runs, which lets JoinAlliance reopen this tab after the
    /// player joins, while OldState moves only when the tab actually opens.
    /// </summary>
    public void OnAllianceQuestBtnClick()
    {
        // 切换前先恢复上一个选中的页签
        for (int i = 0; i < Buttons.Length; ++i)
        {
            // OldState is 1-based while i is 0-based.
            if (i == OldState - 1)
            {
                Buttons[i].GetComponent<UIRadioButton>().Set(true);
                Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[i], 120);
            }
            else
            {
                Buttons[i].GetComponent<UIRadioButton>().Set(false);
                Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[i], 120);
            }
        }
        State = 3;

        if (Game.AlliancesMgr.AllianceState)
        {
            OldState = 3;

            Buttons[0].GetComponent<UIRadioButton>().Set(false);
            Buttons[1].GetComponent<UIRadioButton>().Set(false);
            Buttons[2].GetComponent<UIRadioButton>().Set(true);
            Buttons[3].GetComponent<UIRadioButton>().Set(false);

            Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 124);
            Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 123);
            Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[2], 120);
            Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[3], 121);

            EmpireQuest.gameObject.SetActive(false);
            DailyQuest.gameObject.SetActive(true);
            // The alliance tab loads the shared list with type 4.
            DailyQuest.InitByType(4);
        }
        else if(!Game.AlliancesMgr.AllianceState)
        {
            // Without an alliance a join prompt opens, and the buttons and list keep showing the
            // tab from OldState.
            AllianceMgr.OpenAllianceJoinTipsUI(false);
        }
        // Runs on both branches.
        InitStart();
    }

    /// <summary>
    /// Follows the alliance tab's pattern: State 4 is recorded even when VIP is inactive, so
    /// InitVip can reopen this tab once VIP activates, and OldState moves only on success.
    /// </summary>
    public void OnVIPQuestBtnClick()
    {
        // 切换前先恢复上一个选中的页签,未激活VIP则弹窗
        for (int i = 0; i < Buttons.Length; ++i)
        {
            if (i == OldState - 1)
            {
                Buttons[i].GetComponent<UIRadioButton>().Set(true);
                Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[i], 120);
            }
            else
            {
                Buttons[i].GetComponent<UIRadioButton>().Set(false);
                Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[i], 120);
            }
        }
        State = 4;

        if (Game.VIPMgr.GetifActive())
        {
            OldState = 4;

            Buttons[0].GetComponent<UIRadioButton>().Set(false);
            Buttons[1].GetComponent<UIRadioButton>().Set(false);
            Buttons[2].GetComponent<UIRadioButton>().Set(false);
            Buttons[3].GetComponent<UIRadioButton>().Set(true);

            Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[0], 124);
            Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[1], 123);
            Singleton<Game>.Instance.ChangeRadioButton(1, Buttons[2], 122);
            Singleton<Game>.Instance.ChangeRadioButton(0, Buttons[3], 120);

            EmpireQuest.gameObject.SetActive(false);
            DailyQuest.gameObject.SetActive(true);
            // The VIP tab loads the shared list with type 3.
            DailyQuest.InitByType(3);
        }
        else
        {
            // Inactive VIP opens the VIP quests window instead of the tab.
            WorldUIMain.Instance.OpenUIWindowBase("Prefabs/VIP/VIPQuests", 0, 0);
        }

        InitStart();
    }
}
