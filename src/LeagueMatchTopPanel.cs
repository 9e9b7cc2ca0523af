/*
 * Shows the battle overlay for the current duel: blue and red alliance infos, each side's
 * buildings in two tables, a ranking list, and countdowns for battle start, neutral-base opening
 * and battle end. OnEnable reads the duel's times once, draws the infos and buildings, and
 * subscribes to war-info and ranking events; with no current duel it closes itself before
 * subscribing. Building widgets live in buildList, whose first entry is the scene's neutral-base
 * widget and whose later entries are prefab clones reused by building id. Update recomputes every
 * countdown from server time each frame and also calls the league manager's OnUpdate.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;
/// <summary>
/// 基地争夺战顶层UI显示
/// </summary>
public class LeagueMatchTopPanel : ComponentBase
{
    #region 成员
    public GameObject OpenBattleCDObj;
    public UILabel OpenBattleCDLabel;

    public BattleAllianceInfo blueInfo;
    public BattleAllianceInfo redInfo;

    //基地部分
    private GameObject LeagueIntergalBuildInfoPre;
    public LeagueBuildingInfo LeagueBermudaInfo;
    public GameObject IntergalObj;
    public GameObject IntergalDetailObj;
    private GameObject LeagueRankInfoPre;
    public GameObject IntergalRankObj;
    public UIWrapContent RankContent;
    /// <summary>
    /// Created once in Awake; rows are drawn by UpdateItem.
    /// </summary>
    private UIWrapContentHelper WrapContentHelper;
    public GameObject IntergalRankBtn;
    public GameObject IntergalDetailBtn;
    public UITable BlueAllianceTable;
    public UITable RedAllianceTable;
    public UILabel MyIntergalLabel;
    public UILabel MyRankLabel;
    public UILabel BattleCdLabel;
    public UILabel BermudaOpenLabel;
    public GameObject BattleVSSprSprite;
    ///开始战斗倒计时
    private long openBattleTime;
    ///中立基地开放时间时间
    private long openBermudaTime;
    ///服务器时间
    private long serverTime;
    ///退出此界面的时间戳
    private long clickTimeStamp;
    /// 本场战斗结束时间
    private long endTime;

    ///基地
    private List<LeagueBuildingInfo> buildList = new List<LeagueBuildingInfo>();
    #endregion
    #region 方法
    private void Awake()
    {
        LeagueIntergalBuildInfoPre = GameAssetCache.LoadPrefab("Prefabs/LeagueMatch/LeagueIntergalBuildInfo", false, true, true, null) as GameObject;
        LeagueRankInfoPre = GameAssetCache.LoadPrefab("Prefabs/LeagueMatch/LeagueRankInfo", false, true, true, null) as GameObject;

        // The scene widget becomes buildList[0], the slot GetBuildInfo uses for every
        // LeagueBermuda building.
        buildList.Add(LeagueBermudaInfo);
        if (WrapContentHelper == null)
        {
            WrapContentHelper = UIWrapContentHelper.Create(RankContent);
            WrapContentHelper.OnRenderEvent += UpdateItem;
        }
    }

    private void UpdateItem(GameObject obj, int realIndex)
    {
        // The absolute value of realIndex is the ranker index and the shown rank is index + 1, so
        // realIndex -2 draws ranker 2 as rank 3.
        int index = Mathf.Abs(realIndex);
        if (obj != null)
        {
            RankingDetailClick info = obj.GetComponent<RankingDetailClick>();
            // Row data comes from the league manager, while the row count comes from the ranking
            // reply.
            PBRanker ranker = Game.LeagueMatchMgr.GetRanker(index);
            if (info != null && ranker != null)
            {
                info.Init(1, ranker, 1, index + 1);
            }
        }
    }

    /// <summary>
    /// 初始化一些数据和内容
    /// </summary>
    private void OnEnable()
    {
        DuelFieldBean dBean = Game.LeagueMatchMgr.GetCurrentDuelBean();
        if (dBean == null)
        {
            WorldUIMain.Instance.CloseWindowsBase(this);
            return;
        }
        openBattleTime = dBean.GetOpenBattleTime();
        openBermudaTime = dBean.GetBuildingOpenTime(LeagueLandType.LeagueBermuda);
        endTime = dBean.GetEndTime();
        // Called with null because the handler reads everything from the current duel bean and
        // ignores its argument.
        BattleBermudaWarInfoEvent(null);

        Singleton<Game>.Instance.S2CBattleBermudaWarInfoEvent += BattleBermudaWarInfoEvent;
        Singleton<Game>.Instance.S2CBermudaWarRankingEvent += BermudaWarRanking;
    }

    /// <summary>
    /// 清空数据
    /// </summary>
    private void OnDisable()
    {
        Singleton<Game>.Instance.S2CBattleBermudaWarInfoEvent -= BattleBermudaWarInfoEvent;
        Singleton<Game>.Instance.S2CBermudaWarRankingEvent -= BermudaWarRanking;
    }

    private void BermudaWarRanking(S2CCommonRanking ays)
    {
        MyIntergalLabel.text = ays.selfData.value.ToString();
        MyRankLabel.text = ays.selfRank.ToString();
        WrapContentHelper.ResetScroll();
        // The reply fixes how many rows exist; each row's content is fetched again by index in
        // UpdateItem.
        WrapContentHelper.Refresh(ays.ranking.Count, 2f, 3f, false, false);
    }
    /// <summary>
    /// 基地信息返回
    /// </summary>
    private void BattleBermudaWarInfoEvent(S2CBattleBermudaWarInfos ays)
    {
        // Both sides are reread from the current duel bean on every war-info reply.
        blueInfo.Init(Game.LeagueMatchMgr.GetCurrentDuelBean().GetBlueBABean());
        redInfo.Init(Game.LeagueMatchMgr.GetCurrentDuelBean().GetRedBABean());

        RefreshIntergalDetail();
    }

    /// <summary>
    /// 刷新基地细节
    /// </summary>
    private void RefreshIntergalDetail()
    {
        // Walks backwards so RemoveAt does not skip entries; destroyed widgets are dropped and the
        // rest hidden, and RefreshBuildingTable reactivates the ones still in use.
        for (var i = buildList.Count - 1; i > -1; i--)
        {
            if (buildList[i] == null)
            {
                buildList.RemoveAt(i);
            }
            else
            {
                if (buildList[i].gameObject.activeSelf)
                {
                    buildList[i].gameObject.SetActive(false);
                }
            }
        }

        RefreshBuildingTable(Game.LeagueMatchMgr.GetCurrentDuelBean().GetBlueBABean(), BlueAllianceTable);
        RefreshBuildingTable(Game.LeagueMatchMgr.GetCurrentDuelBean().GetRedBABean(), RedAllianceTable);
    }
    /// <summary>
    /// 刷新基地显示
    /// </summary>
    private void RefreshBuildingTable(BattleAllianceBean baBean, UITable table)
    {
        if (baBean == null)
        {
            return;
        }

        List<BuildingBean> listBean = baBean.GetBuildList();
        if (listBean == null)
        {
            return;
        }
        LeagueBuildingInfo temp = null;
        // Each building gets a widget, filled with its bean; the table is laid out once after the
        // loop.
        for (var i = 0; i < listBean.Count; i++)
        {
            temp = GetBuildInfo(listBean[i].GetBuildId(), listBean[i].GetBuildType(), table);
            temp.SetBuildingBean(listBean[i]);
            temp = null;
        }
        table.RepositionLate();
    }
    private LeagueBuildingInfo GetBuildInfo(int buildId, int type, UITable table)
    {
        LeagueBuildingInfo info = null;
        // A LeagueBermuda building from either side maps to buildList[0], which moves to whichever
        // table asks last; other types match by building id and a prefab clone is added when none
        // matches.
        if (type == (int)LeagueLandType.LeagueBermuda)
        {
            info = buildList[0];
        }
        else
        {
            for (var i = 0; i < buildList.Count; i++)
            {
                if (buildList[i].GetBuildId() == buildId)
                {
                    info = buildList[i];
                    break;
                }
            }
        }

        if (info == null)
        {
            GameObject go = NGUITools.AddChild(table.gameObject, LeagueIntergalBuildInfoPre);
            info = go.GetComponent<LeagueBuildingInfo>();
            buildList.Add(info);
        }
        if (!info.gameObject.activeSelf)
        {
            info.gameObject.SetActive(true);
        }
        // Reparenting and zeroing the position leave placement to the table's RepositionLate.
        info.transform.SetParent(table.transform);
        info.transform.localPosition = Vector3.zero;
        return info;
    }

    private void Update()
    {
        serverTime = Game.GetServerTimeMilliseconds();
        if (openBattleTime > serverTime)
        {
            if (!OpenBattleCDObj.activeSelf)
            {
                OpenBattleCDObj.SetActive(true);
            }
            if (BattleVSSprSprite.activeSelf)
            {
                BattleVSSprSprite.SetActive(false);
            }
            // Whole seconds left, truncated: 4500 ms gives 4.
            int l = (int)((openBattleTime - serverTime) / 1000);
            OpenBattleCDLabel.text = string.Format(ExlDataMgr.GetText(2001054), l);
            blueInfo.OnUpdate(false);
            redInfo.OnUpdate(false);
        }
        else
        {
            if (OpenBattleCDObj.activeSelf)
            {
                OpenBattleCDObj.SetActive(false);
            }
            if (!BattleVSSprSprite.activeSelf)
            {
                BattleVSSprSprite.SetActive(true);
            }
            if (!blueInfo.gameObject.activeSelf)
            {
                blueInfo.gameObject.SetActive(true);
            }
            if (!redInfo.gameObject.activeSelf)
            {
                redInfo.gameObject.SetActive(true);
            }
            blueInfo.OnUpdate(true);
            redInfo.OnUpdate(true);
        }

        // The neutral-base label shows only until openBermudaTime; its countdown uses the same
        // truncation to seconds.
        if (openBermudaTime > serverTime)
        {
            if (!BermudaOpenLabel.gameObject.activeSelf)
            {
                BermudaOpenLabel.gameObject.SetActive(true);
            }
            int l = (int)((openBermudaTime - serverTime) / 1000);
            BermudaOpenLabel.text = string.Format(ExlDataMgr.GetText(2000956), DateTimeExtend.ToDayHourMinuteSecondString(l));
        }
        else
        {
            if (BermudaOpenLabel.gameObject.activeSelf)
            {
                BermudaOpenLabel.gameObject.SetActive(false);
            }
        }

        // The battle-end countdown shows only after the battle has started and before it ends.
        if (endTime > serverTime && openBattleTime < serverTime)
        {
            if (!BattleCdLabel.gameObject.activeSelf)
            {
                BattleCdLabel.gameObject.SetActive(true);
            }
            BattleCdLabel.text = DateTimeExtend.ToDayHourMinuteSecondString((int)((endTime - serverTime) / 1000));
        }
        else
        {
            if (BattleCdLabel.gameObject.activeSelf)
            {
                BattleCdLabel.gameObject.SetActive(false);
            }
        }

        // The league manager's per-frame update is driven from here while this panel is active.
        Game.LeagueMatchMgr.OnUpdate();
    }


    #region ---------------点击事件---------------------

    public void BattleObjClick()
    {
        // Toggles the integral area and always switches it to the detail tab.
        if (!IntergalObj.activeSelf)
        {
            IntergalObj.SetActive(true);
        }
        else if (IntergalObj.activeSelf)
        {
            IntergalObj.SetActive(false);
        }
        IntergalDetailBtnClick();
    }
    /// <summary>
    /// 点击基地细节
    /// </summary>
    public void IntergalDetailBtnClick()
    {
        IntergalDetailObj.SetActive(true);
        IntergalRankObj.SetActive(false);
        BlueAllianceTable.RepositionLate();
        RedAllianceTable.RepositionLate();
        // Anchors and tables are refreshed late because the detail object was just activated.
        BlueAllianceTable.GetComponent<UIAnchor>().ReAnchorLate();
        RedAllianceTable.GetComponent<UIAnchor>().ReAnchorLate();
        Singleton<Game>.Instance.ChangeRadioButton(1, IntergalRankBtn);
        Singleton<Game>.Instance.ChangeRadioButton(0, IntergalDetailBtn);
    }
    /// <summary>
    /// 点击基地排名
    /// </summary>
    public void IntergalRankBtnClick()
    {
        IntergalDetailObj.SetActive(false);
        IntergalRankObj.SetActive(true);
        // Ranking requests go out at most once per 60 s of server time (60 * 1000 ms); within that
        // window only already-loaded rows are shown. The timestamp is updated even when there is
        // no current duel, so that click also starts the window.
        if (Game.GetServerTimeMilliseconds() > clickTimeStamp + 60 * 1000)
        {
            clickTimeStamp = Game.GetServerTimeMilliseconds();
            if (Game.LeagueMatchMgr.GetCurrentDuelBean() != null)
            {
                int serverId = Game.LeagueMatchMgr.GetServerId();
                GameSendMsg.C2S_BERMUDA_WAR_RANKING(serverId);
            }
        }

        WrapContentHelper.ResetScroll();
        RankContent.GetComponent<UIAnchor>().ReAnchorLate();
        // Same radio calls as IntergalDetailBtnClick with the arguments swapped.
        Singleton<Game>.Instance.ChangeRadioButton(0, IntergalRankBtn);
        Singleton<Game>.Instance.ChangeRadioButton(1, IntergalDetailBtn);
    }
    /// <summary>
    /// 点击战争王策略学习
    /// </summary>
    public void StudyBtnClick()
    {
        // The cast requires the opened window to be a CrossWorldBattleGuideUI.
        var panel = (CrossWorldBattleGuideUI)WorldUIMain.Instance.OpenWindowsBase("Prefabs/LeagueMatch/CrossWorldBattleGuideUI", 0);
        panel.InitCrossWorldBattleGuideUI();
    }
    #endregion

    #endregion
}
