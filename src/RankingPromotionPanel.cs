/*
 * Promotion ranking panel for the league cycle. Awake creates six CrossScoreItem rows. Init fills
 * them from the top rank held by LeagueMatchMgr and sets the static texts, and the server events
 * subscribed in OnEnable refresh the rows and the fight-management button later. Update redraws a
 * countdown each frame, chosen by the league state. The button handlers open related windows, and
 * FightManageBtnClick first requests the member list that matches the current state.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingPromotionPanel : ComponentBase
{
    public UIScrollView SV;
    public UITable ParentTable;
    public GameObject ScoreParent;
    public UILabel CdTime;
    public UILabel Label1;
    public UILabel PrimaryLable;
    public UIButton SelectTimeBtn;
    public UIButton FightManageBtn;
    /// <summary>
    /// Prefab for one score row, loaded in Awake before InitScore clones it.
    /// </summary>
    GameObject ScoreChild;
    private long serverTime;
    /// <summary>
    /// The six fixed rows built by InitScore; GetRank only shows, hides and refills them.
    /// </summary>
    List<CrossScoreItem> CrossScoreList = new List<CrossScoreItem>();

    #region Mono
    void Awake()
    {
        ScoreChild = GameAssetCache.LoadPrefab("Prefabs/CrossServer/CrossScoreItem", false, true, true) as GameObject;
        InitScore();
    }
    void OnEnable()
    {
        // Subscribed only while enabled, so rank and select-time updates are ignored while the
        // panel is hidden.
        Singleton<Game>.Instance.S2CBattleTopRankEvent += GetRank;
        Singleton<Game>.Instance.GetBattleSelectTimeEvent += GetBattleSelectTimeHandle;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.S2CBattleTopRankEvent -= GetRank;
        Singleton<Game>.Instance.GetBattleSelectTimeEvent -= GetBattleSelectTimeHandle;
    }

    public void Init()
    {
        net_pb.S2CBattleCycleRank topInfo = Game.LeagueMatchMgr.GetTopRank(0);
        GetRank(topInfo);
        string otherNum = ExlField_BattleConfig.GetArgStr(BattleConfigEnum.PreselectedRankings, 1);
        Label1.text = string.Format(ExlDataMgr.GetText(2001182), otherNum);
        PrimaryLable.text = string.Format("{0}\n{1}\n{2}\n{3}", ExlDataMgr.GetText(2001185), ExlDataMgr.GetText(2001186), ExlDataMgr.GetText(2001187), ExlDataMgr.GetText(2001188));
        SV.ResetPosition();
        // Passing null sets the fight button from LeagueMatchMgr's current state, because the
        // handler does not read its argument.
        GetBattleSelectTimeHandle(null);
    }

    void Update()
    {
        if (Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.WaitForRaceCourse)
        {
            // Millisecond difference divided by 1000 gives whole seconds. For example, 90061000 ms
            // becomes 90061 s before formatting. States other than the two handled here leave the
            // label and SelectTimeBtn as they were.
            serverTime = Game.LeagueMatchMgr.GetBean().GetSignStartTime() - Game.GetServerTimeMilliseconds();
           string dd = string.Format("{0}", DateTimeExtend.ToDayHourMinuteSecondString((int)(serverTime/1000)));
               CdTime.text = string.Format(ExlDataMgr.GetText(2001280), dd);
            // Time selection is disabled while waiting for the race course and enabled during
            // EndShow.
            SelectTimeBtn.isEnabled = false;
        }
        else if (Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.EndShow)
        {
            serverTime = Game.LeagueMatchMgr.GetBean().GetShowEndTime() - Game.GetServerTimeMilliseconds();
            string dd = string.Format("{0}", DateTimeExtend.ToDayHourMinuteSecondString((int)(serverTime / 1000)));
            CdTime.text = string.Format(ExlDataMgr.GetText(2001180), dd);
            SelectTimeBtn.isEnabled = true;
        }
    }
    #endregion

    /// <summary>
    /// A null message or an empty rank list hides all six rows. LittleLoading is closed only when
    /// data arrives.
    /// </summary>
    void GetRank(net_pb.S2CBattleCycleRank info)
    {
        if (info == null)
        {
            for (int i = 0; i < CrossScoreList.Count; i++)
            {
                CrossScoreList[i].gameObject.SetActive(false);
            }
            return;
        }
        LittleLoading.Close();
        int count = info.rank.Count;
        // With no alliance, allianceId stays 0, so cycleInfo is whichever entry has allianceId 0,
        // or null if none does.
        long allianceId = 0;
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
           allianceId = Game.AlliancesMgr.AllianceInfo.id;
        }
        net_pb.S2CBattleCycleRankInfo cycleInfo = info.rank.Find(delegate (net_pb.S2CBattleCycleRankInfo p)
        {
            return p.allianceId == allianceId;
        });
        if (count > 0)
        {
            for (int i = 0; i < CrossScoreList.Count; i++)
            {
                // The last row is given to the player's own alliance when fewer than six entries
                // came back and that alliance ranks below 6. Example: 3 entries with own rank 2
                // show entries 0 to 2 in rows 0 to 2, hide rows 3 and 4, and repeat the own
                // alliance in row 5.
                if (i == CrossScoreList.Count - 1 && count < 6 && cycleInfo != null && cycleInfo.rank < 6)
                {
                    CrossScoreList[i].gameObject.SetActive(true);
                    if (info != null && cycleInfo != null)
                    {
                        SetText(CrossScoreList[i], cycleInfo.rank, cycleInfo);
                    }
                    else
                    {
                        CrossScoreList[i].InitScoreItem(Singleton<Game>.Instance.ClientRoleInfo.city_name, "0", 100000, false);
                    }
                }
                else
                {
                    if (i < count)
                    {
                        string rankAllianceName = info.rank[i].allianceName;
                        string rank = info.rank[i].rank.ToString();
                        CrossScoreList[i].gameObject.SetActive(true);
                        // The rank shown always comes from the entry's own rank field, because
                        // SetText does not read its index argument.
                        if (cycleInfo != null && cycleInfo.rank > 6 && i > 3)
                        {
                            SetText(CrossScoreList[i], cycleInfo.rank, info.rank[i]);
                        }
                        else
                        {
                            SetText(CrossScoreList[i], i, info.rank[i]);
                        }
                    }
                    else
                    {
                        CrossScoreList[i].gameObject.SetActive(false);
                    }
                }
            }
            // RepositionLate defers the layout of the table and scroll view, so rows activated
            // above are measured after this frame's changes.
            ParentTable.RepositionLate();
            SV.RepositionLate();
        }
        else
        {
            for (int i = 0; i < CrossScoreList.Count; i++)
            {
                CrossScoreList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds "(Tag)" plus the alliance name plus the WorldLandName text for the alliance. An empty
    /// tag adds no brackets. The score is wins times the WinScore config value, for example 7 wins
    /// times 10 gives 70, passed through GameCoinUtil.ToQianFenHaoString.
    /// </summary>
    void SetText(CrossScoreItem item, int index, net_pb.S2CBattleCycleRankInfo info)
    {
        if (info == null)
        {
            return;
        }
        string allianceTag = info.allianceTag;
        if (allianceTag.Length > 0)
        {
            allianceTag = "(" + allianceTag + ")";
        }
        //(Tag)name[城名]
        string Name = allianceTag + info.allianceName + WorldLandName.GetFromServer(info.allianceId);
        item.InitScoreItem(Name, GameCoinUtil.ToQianFenHaoString(info.win * ExlField_BattleConfig.GetArgInt(BattleConfigEnum.WinScore, ExlField_BattleConfig.Arg1)), info.rank, false);
    }

    void InitScore()
    {
        for (int i = 0; i < 6; i++)
        {
            GameObject score = NGUITools.AddChild(ScoreParent, ScoreChild);
            // Rows are stacked 37 units apart starting one step below the parent: y = -37, -74,
            // ... down to -222 for the sixth.
            score.transform.localPosition = new Vector3(0, (-i - 1) * 37, 0);
            CrossScoreItem scoreItem = score.GetComponent<CrossScoreItem>();
            CrossScoreList.Add(scoreItem);
        }
    }

    public void SelectTimeBtnClick()
    {
       ComponentBase battleSelectTime = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Storm/StormSelectTime");
    }

    public void FightManageBtnClick()
    {
        // The button does nothing unless the player is in an alliance and GetSignLimit passes.
        if (!Game.AlliancesMgr.AllianceState || Game.AlliancesMgr.AllianceInfo == null)
        {
            return;
        }      

        if (!Game.LeagueMatchMgr.GetSignLimit())
        {
            return;
        }
        DuelFieldBean bean = Game.LeagueMatchMgr.GetCurrentDuelBean();
        int currentZone = 0;
        int battleTimeId = 0;
        if (bean != null)
        {
            currentZone = bean.GetSelfAllianceZone();
            battleTimeId = bean.GetBattleTimeId();
        }
        // During RaceCourse and EndShow the member request uses C2SNewBattleGetMembers, with id 0
        // when there is no bean. In other states a request is sent only if a bean exists.
        if (Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.RaceCourse || Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.EndShow)
        {
            if (bean != null)
            {
                GameSendMsg.C2SNewBattleGetMembers(bean.GetBattleTimeId());
           
            }
            else
            {
                GameSendMsg.C2SNewBattleGetMembers(0);
              
            }
        }
        else
        {
            if (bean != null)
            {
                GameSendMsg.C2SBattleGetMembers(bean.GetBattleTimeId());
            }
            
        }
        // The window opens whatever the state, with battleTimeId 0 when there is no bean.
        ComponentBase go = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LeagueMatch/FightManagePanel"); 
        (go as FightManagePanel).Init(battleTimeId, Game.AlliancesMgr.AllianceInfo.members, bean);
    }

    public void RewardBtnClick()
    {
        RewardLeaguePanel rewardPanel = (RewardLeaguePanel)WorldUIMain.Instance.OpenWindowsBase("Prefabs/LeagueMatch/RewardLeaguePanel");
        if (rewardPanel != null)
        {
            rewardPanel.Init();
        }
    }

    public void TipBtnClick()
    {
        WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LeagueMatch/LeagueMatchDesPanel");
    }

    /// <summary>
    /// Enables the fight button only when at least one select time exists and GetSignLimit passes.
    /// </summary>
    void GetBattleSelectTimeHandle(net_pb.PBBattleSelectTime info)
    {
        if (Game.LeagueMatchMgr.GetSelectTimeList() != null && Game.LeagueMatchMgr.GetSelectTimeList().Count > 0 && Game.LeagueMatchMgr.GetSignLimit())
        {
            FightManageBtn.isEnabled = true;
        }
        else
        {
            FightManageBtn.isEnabled = false;
        }
        
    }

    public void RankBtnClick()
    { 
        RankingListToArmy panel = (RankingListToArmy)WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Ranking/RankingLlist");
        if (panel != null)
        {
            panel.Init();  
        }
    }


}
