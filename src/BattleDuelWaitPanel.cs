/*
 * Shows the league duel waiting screen. It displays either the own alliance's current duel, when
 * the alliance is in one that has not ended, or a list of all duel fields scheduled within the
 * current day. While enabled, it listens for the member get and set replies, passes them to the
 * duel info and refreshes the fight buttons. Button visibility depends on the server time compared
 * with the duel's start and end, and every refresh ends by re-anchoring the history button, whose
 * layout depends on which buttons are shown. The fight button joins or leaves the war after
 * checking marches, wounded units and reinforcements.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class BattleDuelWaitPanel : MonoBehaviour {
    public UIScrollView DuelMutualScroll;
    public DuelFieldInfo DuelMutualInfo;
    public UIScrollView DuelFieldScroll;
    public UITable DuelFieldTable;
    public GameObject DuelFieldTitleObj;
    public GameObject FightManageBtn;
    public GameObject FightBtn;
    public UILabel FightLabel;
    public UISprite HistoricalRecordBtn;

    private static Predicate<GameObject> om;
    private GameObject DuelFieldInfoPre;
    private int battleTimeId;
    private DuelFieldBean currentBean;
    private List<GameObject> duelFieldInfoList;
    private long nextGetTime;
    /// <summary>
    /// Milliseconds in one day (24 * 60 * 60 * 1000), used to turn day indexes back into
    /// timestamps.
    /// </summary>
    private const long oneDay = 86400000;

    void Awake()
    {
        // The prefab is loaded once here and cloned by GetDuelFielInfo for each list row.
        DuelFieldInfoPre=GameAssetCache.LoadPrefab("Prefabs/LeagueMatch/DuelFieldInfo",false,true,true,null) as GameObject;
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the handlers from running on a
        // hidden panel and avoids double subscriptions when the panel is re-enabled.
        Singleton<Game>.Instance.S2CBattleSetMembersEvent += this.BattleSetMembers;
        Singleton<Game>.Instance.S2CBattleGetMembersEvent += this.BattleGetMembers;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CBattleSetMembersEvent -= this.BattleSetMembers;
        Singleton<Game>.Instance.S2CBattleGetMembersEvent -= this.BattleGetMembers;
    }

    private void BattleGetMembers(S2CBattleGetMembers ays)
    {
        if (DuelMutualInfo != null)
        {
            DuelMutualInfo.SetSelfMembers(ays);
        }
        RefreshFightBtn();
    }

    private void BattleSetMembers(S2CBattleSetMembers ays)
    {
        if (DuelMutualInfo != null)
        {
            DuelMutualInfo.SetSelfMembers(ays);
        }
        RefreshFightBtn();
    }

    public void Init()
    {
        currentBean = Game.LeagueMatchMgr.GetCurrentDuelBean();
        // Despite its name, this is the own alliance id, or 0 when the player has no alliance;
        // that value is then looked up in the duel.
        long allianceState = Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null ? Game.AlliancesMgr.AllianceInfo.id : 0;
        if (currentBean != null && currentBean.Find(allianceState) != null && !currentBean.GetEnd())
        {
            DuelMutualScroll.gameObject.SetActive(true);
            DuelFieldScroll.gameObject.SetActive(false);
            DuelFieldTitleObj.SetActive(false);
            DuelMutualInfo.Init(currentBean, 1);
            // A non-zero battleTimeId marks that the own duel is shown; the else branch sets 0,
            // which makes FightManageBtnClick return without doing anything.
            battleTimeId = currentBean.GetBattleTimeId();
        }
        else
        {
            DuelMutualScroll.gameObject.SetActive(false);
            DuelFieldScroll.gameObject.SetActive(true);
            DuelFieldTitleObj.SetActive(true);
            battleTimeId = 0;

            if (FightManageBtn.activeSelf != false) FightManageBtn.SetActive(false);
            RefreshAllDuelInfo();
        }
        RefreshFightBtn();
        RefreshFightLabelState();
    }

    public void SetHistoricalAnchor()
    {
        // The button is centred only when neither the fight button nor the manage button is
        // visible.
        bool isCenter = ((!FightBtn.activeSelf) && (!FightManageBtn.activeSelf));
        if (isCenter)
        {
            // Equal 221 insets centre the button; the other branch moves the left edge to 425 and
            // the right edge to -17, which places it toward the right side.
            HistoricalRecordBtn.SetAnchor(this.gameObject, 221, 30, -221, 96);
        }
        else
        {
            HistoricalRecordBtn.SetAnchor(this.gameObject, 425, 30, -17, 96);
        }

        // The top is then anchored to the panel's bottom edge instead of its top, so with a bottom
        // of 30 and a top of 96 the button is 66 units tall in both layouts; ResetAnchors and
        // UpdateAnchors apply the change at once.
        HistoricalRecordBtn.topAnchor.relative = 0f;
        HistoricalRecordBtn.topAnchor.absolute = 96;
        HistoricalRecordBtn.ResetAnchors();
        HistoricalRecordBtn.UpdateAnchors();
    }

    private void RefreshFightBtn()
    {
        long serverTime = Game.GetServerTimeMilliseconds();
        if (currentBean==null)
        {
            if (FightBtn.activeSelf) FightBtn.SetActive(false);
            if (FightManageBtn.activeSelf) FightManageBtn.SetActive(false);
            SetHistoricalAnchor();
            return;
        }
        // The fight button needs all four conditions: strictly after the start, strictly before
        // the end, the player's own fight state for this battle time, and a duel that has not
        // ended.
        if (currentBean.GetStartTime()<serverTime
            && currentBean.GetEndTime()>serverTime
            && Game.LeagueMatchMgr.GetSelfFightState(battleTimeId)
            && !currentBean.GetEnd())
        {
            if (!FightBtn.activeSelf) FightBtn.SetActive(true);
        }
        else
        {
            if (FightBtn.activeSelf) FightBtn.SetActive(false);
        }
        long myAlliancId = Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null ? Game.AlliancesMgr.AllianceInfo.id : 0;
        // Unlike fighting, managing is also possible before the start time, as long as the own
        // alliance is in the duel and the duel has not ended.
        bool isShowManageBtn = (serverTime < currentBean.GetEndTime() && currentBean.Find(myAlliancId) != null && !currentBean.GetEnd());
        if (FightManageBtn.activeSelf != isShowManageBtn) FightManageBtn.SetActive(isShowManageBtn);
        SetHistoricalAnchor();
    }

    /// <summary>
    /// Floors a division in double arithmetic. The cast truncates toward zero, so a negative
    /// non-integer steps down by one: -1.5 casts to -1, which is above -1.5, giving -2.
    /// </summary>
    private int FloorToInt(long servertime, double oneDay)
    {
        double orgValue = servertime / oneDay;
        int ret = (int)orgValue;
        if (orgValue >= ret) return ret;
        ret--;
        return ret;
    }

    /// <summary>
    /// Works like FloorToInt in the other direction: 1.2 casts to 1, which is below 1.2, giving 2;
    /// whole values are returned unchanged.
    /// </summary>
    private int CeilToInt(long servertime, double oneDay)
    {
        double orgValue = servertime / oneDay;
        int ret = (int)orgValue;
        if (orgValue <= ret) return ret;
        ret++;
        return ret;
    }

    private void RefreshAllDuelInfo()
    {
        // Hides every row first so that GetDuelFielInfo can hand the pooled rows out again.
        ExtendTransformTools.ShowAllChild(DuelFieldTable.transform, false);
        List<TimeCompetitionBean> timebeans = Game.LeagueMatchMgr.GetTimeCompetitionBeanList();
        long serverTime = Game.GetServerTimeMilliseconds();//当前时间
        // With serverTime 176,400,000, dividing by 86,400,000 gives about 2.04, so the day starts
        // at 2 * 86,400,000 = 172,800,000 and the next boundary is 3 * 86,400,000 = 259,200,000;
        // day boundaries are counted from time zero of the server clock.
        long beforemoruning = FloorToInt(serverTime, 1000 * 60 * 60 * 24) * oneDay; //当前时间所在日期的0点
        long afternooning = CeilToInt(serverTime, 1000 * 60 * 60 * 24) * oneDay; //下一个0点
        if (timebeans != null)
        {
            Dictionary<int, DuelFieldBean> dic = null;
            int row = 0;
            for (int i = 0; i < timebeans.Count;i++)
            {
                // Only competitions lying wholly inside the current day are listed; one that
                // crosses the next boundary is skipped.
                if (timebeans[i].GetStartTime() >= beforemoruning && timebeans[i].GetEndTime() < afternooning)
                {
                    dic = timebeans[i].GetDuelFieldDic();
                    if (dic != null)
                    {
                        foreach (int key in dic.Keys)
                        {
                            if (dic[key] != null)
                            {
                                GameObject dueldetail = GetDuelFielInfo();
                                dueldetail.GetComponent<DuelFieldInfo>().Init(dic[key], 0);
                                // Rows are placed 200 units apart in dictionary order before the
                                // table repositions them.
                                dueldetail.transform.localPosition = new Vector3(0, row * -200);
                                row++;
                            }
                        }
                    }
                }
                dic = null;
            }
        }
        DuelFieldTable.Reposition();
        DuelFieldScroll.RepositionLate();
    }

    private GameObject GetDuelFielInfo()
    {
        if (duelFieldInfoList == null)
        {
            duelFieldInfoList = new List<GameObject>();
        }
        // Reuses the first hidden row; a new row is created only when every pooled row is already
        // shown in this refresh.
        GameObject target = duelFieldInfoList.Find(p => { return !p.activeSelf; });
        if (target == null)
        {
            target = NGUITools.AddChild(DuelFieldTable.gameObject, DuelFieldInfoPre);
            duelFieldInfoList.Add(target);
        }
        if (!target.activeSelf)
        {
            target.SetActive(true);
        }
        return target;
    }

    public void FightManageBtnClick()//战斗管理
    {
        if (battleTimeId == 0)
        {
            return;
        }
        if (!Game.AlliancesMgr.AllianceState || Game.AlliancesMgr.AllianceInfo == null)
        {
            return;
        }
        int selfzoneid = 0;
        if (currentBean != null)
        {
            selfzoneid = currentBean.GetSelfAllianceZone();
        }
        if (currentBean != null)
        {
            // Which member request is sent depends on whether the league is in the RaceCourse
            // state.
            if (Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.RaceCourse)
            {
                GameSendMsg.C2SNewBattleGetMembers(currentBean.GetBattleTimeId());
            }
            else
            {
                GameSendMsg.C2SBattleGetMembers(currentBean.GetBattleTimeId());
            }
        }
        // War members are requested only after the duel has started and only when the own zone is
        // known; a zone of 0 skips the request.
        if (selfzoneid != 0 && currentBean.GetStartTime() < Game.GetServerTimeMilliseconds())
        {
            GameSendMsg.C2SGetBermudaWarMembers(selfzoneid, Game.AlliancesMgr.AllianceInfo.id);
        }
        // The panel opens even when neither request was sent.
        FightManagePanel FMP = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LeagueMatch/FightManagePanel") as FightManagePanel;
        FMP.Init(battleTimeId, Game.AlliancesMgr.AllianceInfo.members, currentBean);
    }

    public void HistoricalRecordBtnClick()//历史记录
    {
        HistoryWarRecordPanel HWRP = WorldUIMain.Instance.OpenWindowsBase("Prefabs/LeagueMatch/HistoryWarRecordPanel") as HistoryWarRecordPanel;
        if (HWRP != null)
        {
            HWRP.InitUI();
        }
    }

    public void FightClick()
    {
        // Toggles the state: a player who has already joined leaves, and anyone else tries to
        // join.
        if (Game.LeagueMatchMgr.GetJoinState())
        {
            ExitFight();
        }
        else
        {
            JoinFight();
        }
    }

    private static void ExitFight()
    {
        // Leaving is refused while any battle march exists or any reinforcing army is out; each
        // case pushes its own message and sends nothing.
        if (Game.MyMarchListMgr.MyBattleMarchInfoList.Count > 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127061);
            return;
        }
        int reinforcingArmy = Game.DockMgr.GetAllReinforcesArmy(0);
        if (reinforcingArmy > 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-16022);
            return;
        }
        LittleLoading.Open(3f);
        GameSendMsg.C2SBattleLeaveBermudaWar();
    }

    private void JoinFight()
    {
        int pRLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        int limitLevel = int.Parse(ExlField_GameConfig.GetArg1(166));

        // Joining is checked in this order: repairing marches, wounded units in the hospital,
        // active battle marches, then reinforcements; the first failed check shows its message and
        // stops.
        if (Game.MyMarchListMgr.IfHaveRepariMarch())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage( -127054,false);//当前有伤兵处于恢复状态，请伤兵恢复后再操作
            return;
        }
        if (Game.HospitalMgr.GetAllWound() > 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127054,false);//当前有伤兵处于恢复状态，请伤兵恢复后再操作
            return;
        }
        if (Game.MyMarchListMgr.MyBattleMarchInfoList.Count > 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127055);
            return;
        }
        int reinforcingArmy = Game.DockMgr.GetAllReinforcesArmy(0);
        if (reinforcingArmy > 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-16022);
            return;
        }
        LittleLoading.Open(3f);
        // Sends the battleTimeId set in Init, which is 0 when no own duel was found.
        GameSendMsg.C2SBattleJoinBermudaWar(battleTimeId);
    }

    public void RefreshFightLabelState()
    {
        // The label has to be refreshed separately whenever the join state changes; Init refreshes
        // it once.
        if (Game.LeagueMatchMgr.GetJoinState())
        {
            FightLabel.text = ExlDataMgr.GetText(2000953);
        }
        else
        {
            FightLabel.text = ExlDataMgr.GetText(2000941);
        }
    }
}
