/*
 * Runs the cross-server activity panel: a countdown for the current activity state, a ranking for
 * the chosen war zone, the top-rank rewards read from table rows, and a button to join or leave
 * the cross server. Awake builds seven score rows and three reward rows once. OnEnable subscribes
 * to ranking and activity-update events, which OnDisable removes again. InitCrossServerUI reads
 * the activity state, starts the timer and selects a zone button; each zone button sets WarZone
 * and calls RefreshSV, which redraws from the per-zone ranking cache or asks the server.
 * ClossServerActivityType switches the panel between the player group (1) and the alliance group
 * (2), changing the visible list, reward table, tips and detail window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// Panel component whose public fields are wired in the scene; the private lists hold rows built at
/// runtime and the dictionaries cache server replies per war zone.
/// </summary>
public class CrossServerUI : ComponentBase
{
    public CommonUITitleSmall TitleUI;
    public UIScrollView SV;
    public UITable ParentTable;
    public GameObject ScoreParent;
    public GameObject AllianceScroeParent;
    public GameObject ActivityOn;
    public GameObject ActivityOff;
    public GameObject ScoreObj;
    public GameObject BottomLine;

    //选择区域
    public UIRadioButton[] CompetitionAreaBtns;
    //结束倒计时
    public UILabel TimeLabel;
    //去往区域
    public UIButton TransFerBtn;
    public UISprite[] TransFerBtnBgs;
    public UILabel TransFerBtnLabel;
     //奖励与积分
    public UILabel MyPoint;
    public UILabel MyAlliancePoint;
    public UITable RewardParent;
    public UILabel[] TransformLabel;
    public CrossServerAllianceRankItem[] AllianceRankItem;

    //奖励
    private GameObject RewardListPrefab;
    private List<ActivityRewardItemList> RewardList = new List<ActivityRewardItemList>();
    //积分
    private GameObject ScoreChild;
    private List<CrossScoreItem> CrossScoreList = new List<CrossScoreItem>();
    private bool FromLittleDitu;
    //状态
    private string StateString = string.Empty;
    private MeleeActivityEnum CrossState;
    /// <summary>
    /// War zone id, used both as the cache key and as the request argument; 3, 4 and 5 match the
    /// three zone buttons in order.
    /// </summary>
    private int WarZone = 3;
    /// <summary>
    /// Latest player and alliance ranking replies keyed by war zone, so switching back to a zone
    /// redraws without a new request; both are emptied in OnDisable.
    /// </summary>
    private Dictionary<int, S2CCommonRanking> histroyrank = new Dictionary<int, S2CCommonRanking>();
    private Dictionary<int, S2CUniverseWarRankingTop> AllianceHistroyRank = new Dictionary<int, S2CUniverseWarRankingTop>();
    //1为玩家组，2为同盟组
    private int ClossServerActivityType = 1;


    #region UI
    void Awake()
    {
        // Both prefabs must be loaded before InitFristReward and InitScore run, since those calls
        // clone them into the reward and score parents.
        RewardListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityRewardList", false, true, true);
        ScoreChild = GameAssetCache.LoadPrefab("Prefabs/CrossServer/CrossScoreItem", false, true, true) as GameObject;
        if (TitleUI != null)
        {
            TitleUI.Init(ExlDataMgr.GetText(2703), 0, false);
        }
        InitFristReward();
        InitScore();
        // Sends the player's own map coordinates through EmbassyPlayerReinforces, once when the
        // panel is first created.
        GameSendMsg.EmbassyPlayerReinforces(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
    }
    void OnEnable()
    {
        // CloseThisUI is pushed for the back button here and popped in OnDisable, so every enable
        // must be matched by a disable to keep that stack balanced.
        if (Game.AndroidBackBtnMgr != null)
        {
              Game.AndroidBackBtnMgr.PushUI(this, CloseThisUI);
        }
        // These three subscriptions mirror the removals in OnDisable; a hidden panel therefore
        // stops reacting to ranking replies and activity updates.
        Singleton<Game>.Instance.OnS2CCrossServerRankShowEve += GetRank;
        Singleton<Game>.Instance.OnS2CCrossServerAllianceRankEve += GetAllianceRank;
        Singleton<Game>.Instance.OnS2CCrossWorldActivityUpdateEve += InitCountDown;
        // The manager's current zone becomes the selected zone; 0 falls back to 3, the first zone.
        WarZone = Game.CrossServerMgr.CurrentWorldServer;
        if (WarZone == 0)
        {
            WarZone = 3;
        }
        // When the alliance ranking is open, the alliance points label and the group toggle labels
        // are shown; otherwise they are hidden, which leaves the panel on the player group.
        if (Game.CrossServerMgr.IfOpenAllianceRank())
        {
            MyAlliancePoint.gameObject.SetActive(true);
            for (int i = 0; i < TransformLabel.Length; i++)
            {
                if (TransformLabel[i] != null)
                {
                    TransformLabel[i].gameObject.SetActive(true);
                }
            }
        }
        else
        {
            MyAlliancePoint.gameObject.SetActive(false);
            for (int i = 0; i < TransformLabel.Length; i++)
            {
                if (TransformLabel[i] != null)
                {
                    TransformLabel[i].gameObject.SetActive(false);
                }
            }
        }
    }
    void OnDisable()
    {
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
        Singleton<Game>.Instance.OnS2CCrossServerRankShowEve -= GetRank;
        Singleton<Game>.Instance.OnS2CCrossServerAllianceRankEve -= GetAllianceRank;
        Singleton<Game>.Instance.OnS2CCrossWorldActivityUpdateEve -= InitCountDown;
        // Dropping the caches means the next opening asks the server for fresh rankings instead of
        // showing old ones.
        histroyrank.Clear();
        AllianceHistroyRank.Clear();
    }
    /// <summary>
    /// An activity update re-runs the whole setup with the FromLittleDitu value saved by the last
    /// InitCrossServerUI call, so state, timer and zone selection follow the new activity state.
    /// </summary>
    private void InitCountDown()
    {
        InitCrossServerUI(FromLittleDitu);
    }
    /// <summary>
    /// Stores the reply under the zone selected right now, then lays out the seven score rows: row
    /// 0 is the header, rows 1 to count show ranking entries, and the rest are hidden. If the list
    /// is empty nothing is drawn and ScoreObj stays hidden.
    /// </summary>
    private void GetRank(S2CCommonRanking info)
    {
        LittleLoading.Close();
        // Adding or overwriting keeps exactly one reply per zone; RefreshSV also calls this method
        // with the cached reply, which simply writes the same value back.
        if (!histroyrank.ContainsKey(WarZone))
        {
            histroyrank.Add(WarZone, info);
        }
        else
        {
            histroyrank[WarZone] = info;
        }
        int count = info.ranking.Count;
        if(count > 0)
        {
            ScoreObj.SetActive(true);
            if (info.selfData != null)
            {
                MyPoint.text = ExlDataMgr.GetText(2707) + " " + GameCoinUtil.ToQianFenHaoString((long)info.selfData.value);
            }
            else
            {
                MyPoint.text = ExlDataMgr.GetText(2000431);
            }
            // A negative alliance point value shows a fixed text instead of a number.
            if (info.selfAlliancePoint < 0)
            {
                MyAlliancePoint.text = ExlDataMgr.GetText(2000630);
            }
            else
            {
                MyAlliancePoint.text = ExlDataMgr.GetText(2000631) + " " + GameCoinUtil.ToQianFenHaoString(info.selfAlliancePoint);
            }
            for (int i = 0; i < CrossScoreList.Count; i++)
            {
                // The last row (index 6) shows the player's own entry only when fewer than 6
                // entries came back and the player's own value is below 6.
                if (i == CrossScoreList.Count - 1 && count < 6 && info.selfData != null && info.selfData.value < 6)
                {
                    if (info != null && info.selfData != null)
                    {

                        SetText(CrossScoreList[i], info.selfRank, info.selfData);
                    }
                    else
                    {
                        CrossScoreList[i].InitScoreItem(Singleton<Game>.Instance.ClientRoleInfo.city_name, "0", 100000, false);
                    }
                }
                else if (i == 0)
                {
                    CrossScoreList[i].InitTitle(ExlDataMgr.GetText(2000038), ExlDataMgr.GetText(2000373), ExlDataMgr.GetText(2723));
                }
                else if (i <= count)
                {
                    string  RoleName = info.ranking[i - 1].role_name;
                    string Value = info.ranking[i - 1].value.ToString();
                    CrossScoreList[i].gameObject.SetActive(true);
                    // When the player ranks below 6, rows 4 to 6 are labelled around the player's
                    // rank while taking data from ranking[3] to ranking[5]. For example, with
                    // selfRank 20, rows 4, 5 and 6 get ranks 20+4-5=19, 20 and 21, and rows 1 to 3
                    // keep ranks 1 to 3.
                    if (info.selfRank > 6 && i > 3)
                    {
                        SetText(CrossScoreList[i], info.selfRank + i - 5, info.ranking[i - 1]);
                    }
                    else
                    {
                        SetText(CrossScoreList[i], i, info.ranking[i - 1]);
                    }
                }
                else
                {
                    CrossScoreList[i].gameObject.SetActive(false);
                }
            }
            // Rows were switched on or off above, so the table and scroll view are laid out again.
            ParentTable.RepositionLate();
            SV.RepositionLate();
        }
    }
    /// <summary>
    /// Caches the alliance reply per zone the same way as GetRank, then gives the first n slots
    /// ranks 1..n. For example, 3 entries and 5 slots: slots 0 to 2 get ranks 1 to 3, and slots 3
    /// and 4 are reset with rank 0 and no data.
    /// </summary>
    private void GetAllianceRank(S2CUniverseWarRankingTop info)
    {
        LittleLoading.Close();
        if (!AllianceHistroyRank.ContainsKey(WarZone))
        {
            AllianceHistroyRank.Add(WarZone, info);
        }
        else
        {
            AllianceHistroyRank[WarZone] = info;
        }
        for (int i = 0; i < AllianceRankItem.Length; i++)
        {
            if (i < info.ranking.Count)
            {
                AllianceRankItem[i].InitCrossServerAllianceRankItem(i + 1, info.ranking[i]);
            }
            else
            {
                AllianceRankItem[i].InitCrossServerAllianceRankItem(0, null);
            }
        }
    }

    /// <summary>
    /// Builds the display name as an optional parenthesised alliance tag, the role name, and the
    /// suffix from WorldLandName.GetFromServer. For example, tag "AB" and name "Lee" give "(AB)Lee"
    /// plus that suffix; an empty tag adds nothing.
    /// </summary>
    private void SetText(CrossScoreItem item, int index, PBRanker info)
    {
        if (info == null) return;
        string tag = info.aliance_tag;
        if (tag.Length > 0)
        {
            tag = "(" + tag + ")";
        }
        string RoleName = tag + info.role_name + WorldLandName.GetFromServer(info.role_id);
        // The value is formatted by GameCoinUtil.ToQianFenHaoString, and index is the rank number
        // shown on the row.
        item.InitScoreItem(RoleName, GameCoinUtil.ToQianFenHaoString((long)(info.value)), index, false);
    }
    #endregion

    #region 初始化界面
    /// <summary>
    /// 初始化界面
    /// </summary>
    public void InitCrossServerUI(bool FromLittleDitu)
    {
        //通过小地图打开乱世天下界面，返回式显示小地图
        this.FromLittleDitu = FromLittleDitu;
        //获取跨服活动状态
        CrossState = Game.CrossServerMgr.CrossState;
        //计时
        SetTimeLabel();
        // Point labels are reset to placeholder text; GetRank replaces them once a ranking with
        // entries arrives.
        MyPoint.text = ExlDataMgr.GetText(2000431);
        MyAlliancePoint.text = ExlDataMgr.GetText(2000630);
        //初始化活动状态ui
        InitActivityUI();
        // Runs after InitActivityUI so the button label matches the server the player is on.
        SetTransBtn();
        ParentTable.RepositionLate();
    }

    /// <summary>
    /// 初始化积分item
    /// </summary>
    private void InitScore()
    {
        // Seven rows spaced 37 units apart, row i at y = -37i: row 0 at 0 and row 6 at -222.
        // GetRank uses row 0 as the header and may use row 6 for the player's own entry.
        for (int i = 0; i < 7; i++)
        {
            GameObject gObject = NGUITools.AddChild(ScoreParent, ScoreChild);
            gObject.transform.localPosition = new Vector3(0, -i * 37f, 0);
            CrossScoreItem item = gObject.GetComponent<CrossScoreItem>();
            CrossScoreList.Add(item);
        }
    }

    //活动背景及跨服邀约
    private void InitActivityUI()
    {
        // All four states enable the transfer button. Unshow and show display ActivityOff, while
        // Start and End display ActivityOn; any other state leaves both objects as they were.
        if (CrossState == MeleeActivityEnum.Unshow)  //活动尚未开启
        {
            ActivityOn.SetActive(false);
            ActivityOff.SetActive(true);
            SetTransFerBtn(true);
        }
        if (CrossState == MeleeActivityEnum.show)  //活动正在开启
        {
            ActivityOn.SetActive(false);
            ActivityOff.SetActive(true);
            SetTransFerBtn(true);
        }
        if (CrossState == MeleeActivityEnum.Start)  //活动开始
        {
            ActivityOn.SetActive(true);
            ActivityOff.SetActive(false);
            SetTransFerBtn(true);
        }
        if (CrossState == MeleeActivityEnum.End)  //活动结束
        {
            ActivityOn.SetActive(true);
            ActivityOff.SetActive(false);
            SetTransFerBtn(true);
        }
        //初始化跨服区域
        ClickBtn();
    }

    /// <summary>
    /// 选择当前页面选项时，触发相应函数
    /// </summary>
    private void ClickBtn()
    {
        // On the cross server, the saved zone picks its button, and a zone other than 3, 4 or 5
        // selects nothing. Off the cross server, the first zone is always chosen, and ClickT1Btn
        // resets WarZone to 3.
        if(Game.CrossServerMgr.IsCrossServer)
        {
            switch (WarZone)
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
        else
        {
            ClickT1Btn();
        }
    }

    /// <summary>
    /// 根据是否可以跨服和活动是否开启判断是否可以跨服
    /// </summary>
    /// <param name="cantransfer"></param>
    private void SetTransFerBtn(bool cantransfer)
    {
        // Besides turning the button on or off, its background sprites are tinted white when
        // usable and black when not.
        TransFerBtn.isEnabled = cantransfer;
        for (int i = 0; i < TransFerBtnBgs.Length; i++)
        {
            TransFerBtnBgs[i].color = cantransfer ? Color.white : Color.black;
        }
    }

    /// <summary>
    /// 创建x3个奖励
    /// </summary>
    private void InitFristReward()
    {
        // Three reward rows named Reward1000, Reward1001 and Reward1002, filled later by
        // InitFristRewardDetail at indexes 0 to 2.
        for (int i = 0; i < 3; i++)
        {
            GameObject gObject = NGUITools.AddChild(RewardParent.gameObject, RewardListPrefab);
            gObject.name = "Reward100" + i;
            ActivityRewardItemList item = gObject.GetComponent<ActivityRewardItemList>();
            RewardList.Add(item);
        }
        RewardParent.RepositionLate();
    }

    private void SetTimeLabel()
    {
        // Unshow shows a fixed text with no countdown. The other states set the text prefix and
        // start the countdown; an unlisted state keeps the previous StateString.
        if (CrossState == MeleeActivityEnum.Unshow)
        {
            StateString = ExlDataMgr.GetText(2000423);
            TimeLabel.text = StateString;
        }
        else
        {
            if (CrossState == MeleeActivityEnum.show)
            {
                StateString = ExlDataMgr.GetText(2698);

            }
            if (CrossState == MeleeActivityEnum.Start)
            {
                StateString = ExlDataMgr.GetText(2699);
            }
            if (CrossState == MeleeActivityEnum.End)
            {
                StateString = ExlDataMgr.GetText(2000422);
            }
            // Each call starts another coroutine, and none is stopped here.
            StartCoroutine(SetTimeLabelCountDown());
        }
    }

    /// <summary>
    /// 根据当前区域呈现提示文字
    /// </summary>
    void SetTransBtn()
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

    /// <summary>
    /// 计时协同
    /// </summary>
    IEnumerator SetTimeLabelCountDown()
    {
        // Takes the manager's remaining time once, then subtracts unscaled frame time each frame.
        // The cast truncates, so 59.7 seconds displays as 59. When the value reaches 0 the loop
        // ends and the last text stays on screen.
        float countdown = Game.CrossServerMgr.CountDowm;
        while (countdown > 0)
        {
            countdown -= RealTime.deltaTime;
            TimeLabel.text = StateString + " " + DateTimeExtend.ToSmartTimeFormatString((int)countdown);
            // Yielding any non-coroutine value resumes on the next frame.
            yield return 1;
        }
    }

    /// <summary>
    /// 点击前往按钮时，判断当前是否为跨服战区
    /// </summary>
    public void ClickTransferBtn()
    {
        // The same button leaves the cross server while the player is on it and joins otherwise.
        if (Game.CrossServerMgr.IsCrossServer)
        {
            ExitCrossServer();
        }
        else
        {
            JoinCrossServerActivity();
        }
    }
    #endregion

    #region 跨服入口
    /// <summary>
    /// 加入跨服活动
    /// </summary>
    public void JoinCrossServerActivity()
    {
        // Opens an item window for item 215 with UserItem as its callback; if the window can't be
        // opened, nothing happens.
        ComponentBase temp = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", 0, 0);
        if (temp == null)
        {
            return;
        }
        ItemSingle item = (ItemSingle)temp;
        int ItemID = 215;
        item.InitItemSingle(ItemID, UserItem, null, "Use Item", 0, "Target");
    }

    void UserItem(object msg)
    {
        // Sends the join request with argument 1 and shows a loading indicator for 3 seconds.
        GameSendMsg.C2SJoinUniverseWar(1);
        LittleLoading.Open(3f);
    }

    /// <summary>
    /// 退出跨服活动
    /// </summary>
    public void ExitCrossServer()
    {
        //判断行军中界面是否存在战斗队伍
        if (Game.MyMarchListMgr.MyBattleMarchInfoList.Count > 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127061);
            return;
        }
        if (Game.DockMgr.GetAllReinforcesArmy(0) > 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-16022);
            return;
        }
        MessageCase messageCase = new MessageCase();
        messageCase.Show(ExlDataMgr.GetText(2000433), WorldUIMain.Instance.CenterCityUI, ConfirmExitCrossServer, null, null, null);
    }

    void ConfirmExitCrossServer(System.Object obj)
    {
        // Runs only from the confirmation dialog and sends the leave request with a 3-second
        // loading indicator.
        GameSendMsg.C2SLeaveUniverseWar(1);
        LittleLoading.Open(3f);
    }
    #endregion

    /// <summary>
    /// 关闭当前UI
    /// </summary>
    public void CloseThisUI()
    {
        // Closes the top panel, then shows the small map again when this panel was opened from it.
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
        if (FromLittleDitu)
        {
            WorldUIMain.Instance.SetLittleDitu(true);
        }
    }

    #region 活动切换
    /// <summary>
    /// 第一战区
    /// </summary>
    public void ClickT1Btn()
    {
        // Selecting a zone resets the point labels and the group to players, checks only its own
        // radio button (ChangeRadioButton 0 for the chosen button, 1 for the others), and hides
        // ScoreObj until GetRank has entries to show.
        WarZone = 3;
        MyPoint.text = ExlDataMgr.GetText(2000431);
        MyAlliancePoint.text = ExlDataMgr.GetText(2000630);
        ClossServerActivityType = 1;
        SetTransformLabel();
        CompetitionAreaBtns[0].Set(true);
        CompetitionAreaBtns[1].Set(false);
        CompetitionAreaBtns[2].Set(false);
        Singleton<Game>.Instance.ChangeRadioButton(0, CompetitionAreaBtns[0].gameObject);
        Singleton<Game>.Instance.ChangeRadioButton(1, CompetitionAreaBtns[1].gameObject);
        Singleton<Game>.Instance.ChangeRadioButton(1, CompetitionAreaBtns[2].gameObject);
        ScoreObj.SetActive(false);
        RefreshSV();
    }

    /// <summary>
    /// 第二战区
    /// </summary>
    public void ClickT2Btn()
    {
        WarZone = 4;
        MyPoint.text = ExlDataMgr.GetText(2000431);
        MyAlliancePoint.text = ExlDataMgr.GetText(2000630);
        ClossServerActivityType = 1;
        SetTransformLabel();
        CompetitionAreaBtns[0].Set(false);
        CompetitionAreaBtns[1].Set(true);
        CompetitionAreaBtns[2].Set(false);
        Singleton<Game>.Instance.ChangeRadioButton(1, CompetitionAreaBtns[0].gameObject);
        Singleton<Game>.Instance.ChangeRadioButton(0, CompetitionAreaBtns[1].gameObject);
        Singleton<Game>.Instance.ChangeRadioButton(1, CompetitionAreaBtns[2].gameObject);
        ScoreObj.SetActive(false);
        RefreshSV();
    }

    /// <summary>
    /// 第三战区
    /// </summary>
    public void ClickT3Btn()
    {
        WarZone = 5;
        MyPoint.text = ExlDataMgr.GetText(2000431);
        MyAlliancePoint.text = ExlDataMgr.GetText(2000630);
        ClossServerActivityType = 1;
        SetTransformLabel();
        CompetitionAreaBtns[0].Set(false);
        CompetitionAreaBtns[1].Set(false);
        CompetitionAreaBtns[2].Set(true);
        Singleton<Game>.Instance.ChangeRadioButton(1, CompetitionAreaBtns[0].gameObject);
        Singleton<Game>.Instance.ChangeRadioButton(1, CompetitionAreaBtns[1].gameObject);
        Singleton<Game>.Instance.ChangeRadioButton(0, CompetitionAreaBtns[2].gameObject);
        ScoreObj.SetActive(false);
        RefreshSV();
    }

    private void RefreshSV()
    {
        // Rewards and rankings are shown only in the Start and End states. A cached zone is
        // redrawn at once through GetRank; otherwise a request goes out with a 3-second loading
        // indicator, and GetRank closes it when the reply arrives.
        if (CrossState == MeleeActivityEnum.Start || CrossState == MeleeActivityEnum.End)
        {
            InitFristRewardDetail();
            if (!histroyrank.ContainsKey(WarZone))
            {
                LittleLoading.Open(3f);
                GameSendMsg.C2SUniverseRankShow(WarZone);
            }
            else
            {
                GetRank(histroyrank[WarZone]);
            }
        }
        ParentTable.RepositionLate();
        SV.RepositionLate();
    }
    #endregion

    /// <summary>
    /// 初始化前3名的奖励
    /// </summary>
    private void InitFristRewardDetail()
    {
        // The player group reads MeleeRank and the alliance group reads MeleeGroupRank, scanning
        // every row index and skipping null rows.
        if(ClossServerActivityType == 1)
        {
            for (int i = 0; i <= ExlDataMgr.MeleeRank.GetRowCount(); i++)
            {
                ExlRow row = ExlDataMgr.MeleeRank.GetRowByIndex(i);
                if (row != null)
                {
                    if ((int)row.GetRowField(ExlField_MeleeRank.Tier) == WarZone)
                    {
                        string sRank100 = row.GetRowField(ExlField_MeleeRank.RankingRange).ToString();
                        string[] wRanks = sRank100.Split(new char[]{','});
                        // A row qualifies when its Tier equals WarZone and its RankingRange splits
                        // on ',' into two parts whose second part parses to 1, for example "1,1".
                        // Each qualifying row overwrites the three reward rows, so the last match
                        // wins. int.Parse throws if that part isn't a whole number.
                        if (wRanks.Length == 2 && int.Parse(wRanks[1]) == 1)
                        {
                            int ag1 = (int)row.GetRowField(ExlField_MeleeRank.RewardID_1);
                            int ag2 = (int)row.GetRowField(ExlField_MeleeRank.RewardID_2);
                            int ag3 = (int)row.GetRowField(ExlField_MeleeRank.RewardID_3);
                            int arg1 = (int)row.GetRowField(ExlField_MeleeRank.RewardNUM_1);
                            int arg2 = (int)row.GetRowField(ExlField_MeleeRank.RewardNUM_2);
                            int arg3 = (int)row.GetRowField(ExlField_MeleeRank.RewardNUM_3);
                            if (RewardList.Count >= 3)
                            {
                                InitRewardDetail(RewardList[0], 7, ag1, arg1);
                                InitRewardDetail(RewardList[1], 7, ag2, arg2);
                                InitRewardDetail(RewardList[2], 7, ag3, arg3);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i <= ExlDataMgr.MeleeGroupRank.GetRowCount(); i++)
            {
                ExlRow row = ExlDataMgr.MeleeGroupRank.GetRowByIndex(i);
                if (row != null)
                {
                    if ((int)row.GetRowField(ExlField_MeleeGroupRank.Tier) == WarZone)
                    {
                        string sRank100 = row.GetRowField(ExlField_MeleeGroupRank.RankingRange).ToString();
                        string[] wRanks = sRank100.Split(new char[] { ',' });
                        if (wRanks.Length == 2 && int.Parse(wRanks[1]) == 1)
                        {
                            int ag1 = (int)row.GetRowField(ExlField_MeleeGroupRank.RewardID_1);
                            int ag2 = (int)row.GetRowField(ExlField_MeleeGroupRank.RewardID_2);
                            int ag3 = (int)row.GetRowField(ExlField_MeleeGroupRank.RewardID_3);
                            int arg1 = (int)row.GetRowField(ExlField_MeleeGroupRank.RewardNUM_1);
                            int arg2 = (int)row.GetRowField(ExlField_MeleeGroupRank.RewardNUM_2);
                            int arg3 = (int)row.GetRowField(ExlField_MeleeGroupRank.RewardNUM_3);
                            if (RewardList.Count >= 3)
                            {
                                InitRewardDetail(RewardList[0], 7, ag1, arg1);
                                InitRewardDetail(RewardList[1], 7, ag2, arg2);
                                InitRewardDetail(RewardList[2], 7, ag3, arg3);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 初始化奖励提示信息
    /// </summary>
    private void InitRewardDetail(ActivityRewardItemList item, int ag1, int ag2, int ag3)
    {
        // Arguments are the reward type (7 from both callers), the reward id and the count. Ids
        // 10001 to 10011, except 10010, show "1" as the count; for example, 10005 shows "1" while
        // 10010 shows its formatted count.
        if (ag2 > 10000 && ag2 <= 10011 && ag2 != 10010)
        {
            item.Init(RewardIcon(ag1, ag2, ag3), RewardText(ag1, ag2, ag3), "1", ag2, false);
        }
        else
        {
            item.Init(RewardIcon(ag1, ag2, ag3), RewardText(ag1, ag2, ag3), GameCoinUtil.ToQianFenHaoString(ag3), ag2, false);
        }
    }

    /// <summary>
    /// Wraps the three values in a PBReward so RewardTools can look up the reward name; RewardIcon
    /// below does the same for the icon path.
    /// </summary>
    private string RewardText(int type, long arg1, int arg2)
    {
        return RewardTools.GetRewardNameLab(new PBReward() { type = type, arg1 = arg1, arg2 = arg2 });
    }

    private string RewardIcon(int type, long arg1, int arg2)
    {
        return RewardTools.GetRewardIconPath(new PBReward() { type = type, arg1 = arg1, arg2 = arg2 });
    }

    /// <summary>
    /// 标题说明提示
    /// </summary>
    public void ClickTitleTips()
    {
        // The tip is anchored to this panel at a fixed local offset.
        DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2000425), gameObject, new Vector3(-275, -40, 0));
    }

    /// <summary>
    /// 排名积分上升提示
    /// </summary>
    public void ClickReawardTips()
    {
        // The tip text depends on the current group; both texts use the same offset.
        if (ClossServerActivityType == 1)
        {
            DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2000432), gameObject, new Vector3(-275, 66, 0));
        }
        else
        {
            DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(2000640), gameObject, new Vector3(-275, 66, 0));
        }
    }

    /// <summary>
    /// 查看半区排行
    /// </summary>
    public void ClickRank()
    {
        // Opens the detail window for the current group and passes the cached ranking of the zone,
        // or null when none has arrived yet.
        if (ClossServerActivityType == 1)
        {
            ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/CrossServer/CrossServerDetail", 0);
            CrossServerDetail detail = (CrossServerDetail)cb;
            if (histroyrank.ContainsKey(WarZone))
            {
                detail.InitCrossWorldRankDetailUI(WarZone, histroyrank[WarZone]);
            }
            else
            {
                detail.InitCrossWorldRankDetailUI(WarZone, null);
            }
        }
        else
        {
            ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/CrossServer/CrossServerAllianceDetail", 0);
            CrossServerAllianceDetail detail = (CrossServerAllianceDetail)cb;
            if (AllianceHistroyRank.ContainsKey(WarZone))
            {
                detail.InitCrossWorldRankDetailUI(WarZone, AllianceHistroyRank[WarZone]);
            }
            else
            {
                detail.InitCrossWorldRankDetailUI(WarZone, null);
            }
        }

    }

    /// <summary>
    /// 查看排名奖励
    /// </summary>
    public void ClickAllReward()
    {
        // WarZone is never 0 after OnEnable, which replaces 0 with 3.
        if (WarZone != 0)
        {
            ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityRewardInformation", 0);
            ActivityRewardInformation info = (ActivityRewardInformation)cb;
            info.InitCrossServerReward(WarZone, ClossServerActivityType);
        }
    }

    public void ClickHistroy()
    {
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityHistroyDetail", 0);
        ActivityHistroyDetai info = (ActivityHistroyDetai)cb;
        info.InitCrossServerHistroy(WarZone, ClossServerActivityType);
    }

    /// <summary>
    /// Both group toggle labels are underlined using NGUI's [u] tags. The player group puts
    /// BottomLine at y -258 and shows the score list. The alliance group moves it down another 270
    /// units, to -528, and shows the alliance list.
    /// </summary>
    private void SetTransformLabel()
    {
        for (int i = 0; i < TransformLabel.Length; i++)
        {
            if (TransformLabel[i] != null)
            {
                if (ClossServerActivityType == 1)
                {
                    TransformLabel[i].text = "[u]" + ExlDataMgr.GetText(2000628) + "[/u]";
                }
                else
                {
                    TransformLabel[i].text = "[u]" + ExlDataMgr.GetText(2000629) + "[/u]";
                }
            }
        }
        if (ClossServerActivityType == 1)
        {
            BottomLine.transform.localPosition = new Vector3(0, -258, 0);
            ScoreParent.SetActive(true);
            AllianceScroeParent.SetActive(false);
        }
        else
        {
            BottomLine.transform.localPosition = new Vector3(0, -258 - 270, 0);
            ScoreParent.SetActive(false);
            AllianceScroeParent.SetActive(true);
        }
        ParentTable.RepositionLate();
    }

    /// <summary>
    /// Flips the group between 1 and 2, then updates the labels and reward rows and clears the
    /// alliance slots. It also requests the alliance ranking for the zone with a 3-second loading
    /// indicator, and does so in both directions of the switch.
    /// </summary>
    public void ClickTransLabelBtn()
    {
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
        for (int i = 0; i < AllianceRankItem.Length; i++)
        {
            AllianceRankItem[i].InitCrossServerAllianceRankItem(0, null);
        }
        GameSendMsg.C2SGetCrossServeAllianceRank(WarZone, 1);
        LittleLoading.Open(3f);
    }
}
