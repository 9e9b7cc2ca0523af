/*
 * Drives the ranking page of a score activity. OnEnable subscribes to the score, rank and refresh
 * events, and OnDisable removes them. InitPayActivityRankActivity stores the activity id and sends
 * the score and rank requests, guarded by sendMessage. It then builds pooled ActivityBlock entries
 * from table rows and shows one reward preview. ShowScore and ShowRankList fill the labels and the
 * three rank rows from the replies. MyScore, MyRank and MaxCount are shared by the label logic and
 * the click handlers, so each handler uses whatever the latest reply left in them.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class PayActivityRankActivity : MonoBehaviour
{
    public UIScrollView SVOut;
    public UITable Table;

    public UIScrollView SVIn;
    public UIGrid grid;

    public GameObject RanktableOb;
    /// <summary>
    /// Static, so it is shared by every instance; RefreshActivityDetail sets it to false before
    /// each rebuild.
    /// </summary>
    public static bool haveOpenActivity = false;//是否显示其他活动
    public ActivityDetailRankItem RankTitle;

    public UILabel MyPointLabel;
    public UILabel MyRankLabel;

    public GameObject GetItemParent;
    public UILabel HaveNoActivity;
    /// <summary>
    /// Holds exactly three rows, created once by SetRankFalse and reused; ShowRankList fills them
    /// by index 0 to 2.
    /// </summary>
    List<ActivityDetailRankItem> RankItemList = new List<ActivityDetailRankItem>();          //排行列表的实例

    /// <summary>
    /// One lazily created preview per reward kind; ShowReardDetail hides all three before showing
    /// one.
    /// </summary>
    CommonCVItem CVItem;
    CommonAirItem AirItem;
    CommonItem ComItem;

    /// <summary>
    /// Pool of activity blocks: GetActivityItem reuses inactive ones and ResetActivityList hides
    /// them all.
    /// </summary>
    private List<ActivityBlock> ActivityList = new List<ActivityBlock>();
    GameObject RankItemPrefab;
    GameObject activityPrefab;
    /// <summary>
    /// Local scale applied to every newly created block.
    /// </summary>
    private Vector3 ItemSize = new Vector3(0.86f, 0.86f, 0.86f);
    int ActivityID;

    int MyScore = 0;
    int MaxCount;
    /// <summary>
    /// NGUI colour tag; each use is closed again with "[-]".
    /// </summary>
    string orange = "[FD9530]";

    /// <summary>
    /// Latest score reply; ClickMyScore does nothing while it is still null.
    /// </summary>
    S2CScoreActivityScore ScoreInfo;
    void OnEnable()
    {
        // Must be loaded before SetRankFalse first creates the rank rows.
        RankItemPrefab = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityDetailRankItem") as GameObject;
        // Each subscription here is paired with a removal in OnDisable, so a disabled panel
        // receives no replies.
        Singleton<Game>.Instance.S2CScoreActivityRankEve += ShowRankList; //排行事件
        Singleton<Game>.Instance.S2CScoreActivityScoreEve += ShowScore; //积分事件  
        Singleton<Game>.Instance.C2CRefreshActivityEve += RefreshActivity;
    }

    void OnDisable()
    {
        // Clearing the flag lets the next Init send requests again, even if earlier replies never
        // arrived.
        sendMessage = false;
        Singleton<Game>.Instance.S2CScoreActivityRankEve -= ShowRankList;
        Singleton<Game>.Instance.S2CScoreActivityScoreEve -= ShowScore;
        Singleton<Game>.Instance.C2CRefreshActivityEve -= RefreshActivity;
    }

    /// <summary>
    /// Starts at 1000; each rank reply replaces it with the server self rank, or with 10000 when
    /// there is no rank.
    /// </summary>
    int MyRank = 1000;

    /// <summary>
    /// Blocks repeated Init calls from resending while requests are pending; cleared by either
    /// reply and by OnDisable.
    /// </summary>
    bool sendMessage = false;

    /// <summary>
    /// Replies are handled only while this object is active, so it should be enabled before this is
    /// called.
    /// </summary>
    public void InitPayActivityRankActivity(int ActivityID)
    {
        this.ActivityID = ActivityID;

        if (!sendMessage)
        {
            sendMessage = true;
            // Both reply handlers call LittleLoading.Close, so the first reply to arrive closes
            // the indicator.
            LittleLoading.Open(3);
            GameSendMsg.C2SScoreActivityScore(ActivityID);
            GameSendMsg.C2SScoreActivityRank(ActivityID);
        }


        // On the first call this creates the three hidden rows; later it hides the rows left from
        // the previous activity until the new reply arrives.
        SetRankFalse();
        if (RankTitle != null)
        {
            RankTitle.InitActivityDetailRankItemTitle(ExlDataMgr.GetText(2741), ExlDataMgr.GetText(1819), ExlDataMgr.GetText(2715));
        }
        if (activityPrefab == null)
        {
            activityPrefab = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityBlock") as GameObject;
        }

        RefreshActivityDetail();

        // Cached for ShowRankList, which flags every entry whose value is below this threshold.
        LimitCostRank = ExlField_PromotePayNew.GetLimitCostRank(ActivityID);

        int LimitCost = ExlField_PromotePayNew.GetLimitCost(ActivityID);

        showReward(LimitCost);

        // Re-laid out after the reward preview and the blocks change size.
        Table.Reposition();

        SVOut.RepositionLate();

    }

    /// <summary>
    /// Refresh event handler: it is ignored while inactive; otherwise it hides every pooled block,
    /// then rebuilds from the tables and reuses the pool.
    /// </summary>
    void RefreshActivity()
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        ResetActivityList();

        RefreshActivityDetail();
    }

    /// <summary>
    /// 刷新活动细节
    /// </summary>
    void RefreshActivityDetail()
    {
        string startTime = ExlField_PromotePayNew.GetStartDate(ActivityID);  // 开始时间
        int overTime = ExlField_PromotePayNew.GetOverTime(ActivityID); //持续天数
        int overShow = ExlField_PromotePayNew.GetOverShow(ActivityID); //掉落几天不消失

        // Only durations of 1 to 7 days are handled; otherwise no blocks are activated and
        // MaxCount stays unchanged.
        if (overTime <= 0 || overTime > 7)
        {
            return;
        }

        // 以天为单位的表，服务器的time==7的时候星期天
        // ExlDate的DateTime.Now星期天为0
        int StartDay = GetStartWeek(startTime);
        // Wraps around the week: a start on day 5 lasting 4 days gives 9, then 2.
        int EndDay = StartDay + overTime;
        if (EndDay > 7)
        {
            EndDay -= 7;
        }

        // Converts days 1 to 7 into hours from the week's start: day 5 gives 96, day 2 gives 24.
        // An end day of 1 gives 0, which is replaced by 168, the end of the week.
        int StartDayTime = (StartDay - 1) * 24;
        int EndDayTime = (EndDay - 1) * 24;
        if (EndDayTime == 0)
        {
            EndDayTime = 24 * 7;
        }

        ActivityBlock ActivityItem = null;
        // Without this row no blocks are built, but MaxCount is still read first.
        ExlRow rulerLine = ExlField_OpenActivity.GettLineByID(ActivityID);

        // Ranks above MaxCount are shown as "MaxCount+" in the rank label.
        MaxCount = ExlField_RankItem.GetMaxRank(ActivityID);


        if (rulerLine != null)
        {
            int Starttime = Game.ActivityMgr.GetTime(1, 0);//获取活动开始时间距离文档基准时间的时长时间，（秒级）
            int EndTime = Game.ActivityMgr.GetTime(2, 0);//活动结束时间
            // Parsed through ToString, so int.Parse throws if the config value is not an integer.
            int endOpenTime = int.Parse((ExlField_GameConfig.GetArg1(39)).ToString());

            haveOpenActivity = false;//是否显示其它活动
            int count = 0;//活动数量
            int haveCount = 0;//可以做的活动数量
            // Scans every slot column pair; a slot qualifies when its type is positive and its
            // NewNum is nonzero, and each qualifying slot takes the next pooled block.
            for (int i = 0; i < ExlField_OpenActivity.Count; i++)
            {
                int ActivityType = ((int)rulerLine.GetRowField(ExlField_OpenActivity.ActivityType[i]));
                int activityOpen = (int)rulerLine.GetRowField(ExlField_OpenActivity.NewNum[i]);//判断积分活动中是否是积分活动中的任务

                if (ActivityType > 0 && activityOpen != 0)
                {
                    ActivityItem = GetActivityItem();
                    ActivityItem.InitRankActivity(ActivityType, Starttime, EndTime, endOpenTime, StartDayTime,EndDayTime, startTime, overTime, overShow);

                    if (!haveOpenActivity) //没被打开则
                    {
                        haveCount++;
                    }
                    count++;
                }
            }
            // Lays out the blocks just activated; ResetPosition then scrolls the inner view back
            // to its start.
            grid.Reposition();
            //滚动窗口重置
            SVIn.ResetPosition();
        }
    }

    int LimitCostRank;

    /// <summary>
    /// 最低积分，显示该兑换商店的积分者 
    /// </summary>
    void showReward(int LowestScore)
    {
        // Every reward of every prize row goes through ShowReardDetail. Each call hides the other
        // previews, so only the last reward processed stays visible.
        List<ExlRow>  rulerLineList = ExlField_RankItem.GetUltimateprizeLineList(ActivityID);

        ExlRow rulerLine = null;
        // The row's rank number is passed to the preview as its reward rank.
        int RankNum = 1;
        for (int i = 0; i < rulerLineList.Count; i++)
        {
            rulerLine = rulerLineList[i];
            List<PBReward> RewardList = ExlField_RankItem.GetReward(rulerLine);
            RankNum = ExlField_RankItem.GetRankNum(rulerLine);

            for (int j = 0; j < RewardList.Count; j++)
            {
                PBReward reward = RewardList[j];

                ShowReardDetail(reward, RankNum, LowestScore);
            }
        }
    }

    void ShowReardDetail(PBReward reward, int RewardRank, int LowestScore)
    {
        // arg1 is read as the item id and arg2 as its count.
        int itemId = (int)reward.arg1;
        int itemCeil = reward.arg2;
        int ItemType = ExlField_Item.GetItemType(itemId);

        if (CVItem != null)
        {
            CVItem.gameObject.SetActive(false);
        }
        if (AirItem != null)
        {
            AirItem.gameObject.SetActive(false);
        }
        if (ComItem != null)
        {
            ComItem.gameObject.SetActive(false);
        }

        // Type 51 uses the CV preview, type 42 the air preview, and every other type the generic
        // item preview.
        if (ItemType == 51)
        {
            InitStoreCV(itemId, itemCeil, RewardRank, LowestScore);
        }
        else if (ItemType == 42)
        {
            InitStoreAir(itemId, itemCeil, RewardRank, LowestScore);
        }
        else
        {
            InitStoreItem(itemId, itemCeil, RewardRank, LowestScore);
        }
    }

    void InitStoreCV(int itemId, int itemNum, int RewardRank, int LowestScore)
    {
        if (CVItem == null)
        {
            GameObject CVItemObj = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonCVItem") as GameObject;
            // The preview is parented under GetItemParent on first use and only toggled active
            // afterwards.
            GameObject CVObj = NGUITools.AddChild(GetItemParent, CVItemObj);
            CVItem = CVObj.GetComponent<CommonCVItem>();
        }
        else
        {
            CVItem.gameObject.SetActive(true);
        }

        // The CV preview takes the id from the item's Arg1 column, not the item id itself.
        int cvId = ExlField_Item.GetItemArg1(itemId);
        CVItem.InitCommonCVItem(cvId, itemNum, RewardRank, LowestScore);
    }


    void InitStoreAir(int itemId, int itemNum, int RewardRank, int LowestScore)
    {
        if (AirItem == null)
        {
            GameObject AirItemObj = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonAirItem") as GameObject;
            GameObject AirObj = NGUITools.AddChild(GetItemParent, AirItemObj);
            AirItem = AirObj.GetComponent<CommonAirItem>();
        }
        else
        {
            AirItem.gameObject.SetActive(true);
        }

        // The count is not passed to the air preview.
        AirItem.InitCommonAirItem(itemId, RewardRank, LowestScore);
    }


    void InitStoreItem(int itemId, int itemNum, int RewardRank, int LowestScore)
    {
        if (ComItem == null)
        {
            GameObject ComItemObj = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonItem") as GameObject;
            GameObject ComObj = NGUITools.AddChild(GetItemParent, ComItemObj);
            ComItem = ComObj.GetComponent<CommonItem>();
        }
        else
        {
            ComItem.gameObject.SetActive(true);
        }

        ComItem.InitCommonItem(itemId, itemNum, RewardRank, LowestScore);
    }

    /// <summary>
    /// Builds a tooltip with one line per qualifying slot, using the same slot rule as
    /// RefreshActivityDetail. A slot that is missing from the score reply is shown with a score of
    /// 0.
    /// </summary>
    public void ClickMyScore()
    {
        if (ScoreInfo == null)
        {
            return;
        }
        Debug.Log("promotePayId" + ScoreInfo.promotePayId);
        string tipText = ExlDataMgr.GetText(2000843);
        ExlRow rulerLine = ExlField_OpenActivity.GettLineByID(ActivityID);

        if (rulerLine != null)
        {
            for (int i = 0; i < ExlField_OpenActivity.Count; i++)
            {
                int ActivityType = ((int)rulerLine.GetRowField(ExlField_OpenActivity.ActivityType[i]));
                int activityOpen = (int)rulerLine.GetRowField(ExlField_OpenActivity.NewNum[i]);
                if (ActivityType > 0 && activityOpen != 0)
                {
                    S2CScoreActivityInfo Info = null;
                    bool HaveActivity = false;
                    // Linear search: the first entry whose activityId matches the slot type is
                    // used.
                    for (int j = 0; j < ScoreInfo.scoreActs.Count; j++)
                    {
                        Info = ScoreInfo.scoreActs[j];
                        if (Info != null && Info.activityId == ActivityType)
                        {
                            HaveActivity = true;
                            tipText += GetPoint(ActivityType, activityOpen, Info.newScore);
                            break;
                        }
                    }

                    if (!HaveActivity)
                    {
                        tipText += GetPoint(ActivityType, activityOpen, 0);
                    }
                }
            }

        }
        // The tip is anchored 100 units above the score label.
        DesTipMgr.OnenTip(string.Empty, tipText, MyPointLabel.gameObject, new Vector3(0, 100, 0));
    }

    /// <summary>
    /// Returns a line break followed by the event name and the points. The points are the score
    /// times Transscore, cut to an int: a score of 2.5 with Transscore 10 shows 25, then (2.5). If
    /// the event row is missing, only the line break is returned.
    /// </summary>
    string GetPoint(int activityid, int Transscore, double GetScore)
    {
        string pointText = "\n";
        ExlRow row = ExlDataMgr.Event.GetRowById(activityid);
        if (row != null)
        {
            int NewType = (int)row.GetRowField(ExlField_Event.Object);
            int EventType = (int)row.GetRowField(ExlField_Event.EventType);

            string EventTypeName = ExlField_EventInfo.GetEventTypeName(NewType, EventType);
            pointText += EventTypeName + ExlDataMgr.GetText(2723) + ":[FFE745]" + (int)(GetScore * Transscore) + "[-](" + GetScore + ")";
        }
        return pointText;
    }

    /// <summary>
    /// Returns the first inactive pooled block after activating it; otherwise it creates a new
    /// block under the grid. The new block needs activityPrefab, which Init loads.
    /// </summary>
    ActivityBlock GetActivityItem()
    {
        for (int i = 0; i < ActivityList.Count; i++)
        {
            if (!ActivityList[i].gameObject.activeSelf)
            {
                ActivityList[i].gameObject.SetActive(true);
                return ActivityList[i];
            }
        }

        GameObject activity = NGUITools.AddChild(grid.gameObject, activityPrefab);
        activity.transform.localScale = ItemSize;
        ActivityBlock item = activity.GetComponent<ActivityBlock>();
        ActivityList.Add(item);
        return item;
    }

    /// <summary>
    /// Deactivating the object triggers OnDisable, which unsubscribes and clears sendMessage; all
    /// blocks are then hidden.
    /// </summary>
    public void resetPanel()
    {
        this.gameObject.SetActive(false);
        ResetActivityList();

    }

    void ResetActivityList()
    {
        for (int i = 0; i < ActivityList.Count; i++)
        {
            if (ActivityList[i].gameObject.activeSelf)
            {
                ActivityList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The first call creates three hidden rows under RanktableOb at y -38, -76 and -114; later
    /// calls only hide the existing rows.
    /// </summary>
    void SetRankFalse()
    {
        if (RankItemList.Count == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                GameObject activity = NGUITools.AddChild(RanktableOb, RankItemPrefab);
                activity.SetActive(false);
                activity.transform.localPosition = new Vector3(0, -i * 38 - 38, 0);

                ActivityDetailRankItem item = activity.GetComponent<ActivityDetailRankItem>();
                RankItemList.Add(item);
            }
        }
        else
        {
            for (int i = 0; i < RankItemList.Count; i++)
            {
                if (RankItemList[i] != null)
                    if (RankItemList[i].gameObject.activeSelf)
                    {
                        RankItemList[i].gameObject.SetActive(false);
                    }
            }
        }
    }

    /// <summary>
    /// Copy of the latest ranking, cleared on each reply.
    /// </summary>
    List<PBIndexRanker> rankList = new List<PBIndexRanker>();
    /// <summary>
    /// Rank reply handler: sendMessage is cleared even while inactive, so a later Init can request
    /// again.
    /// </summary>
    void ShowRankList(S2CIndexCommonRanking info)
    {
        sendMessage = false;
        if (this.gameObject == null || !this.gameObject.activeSelf)
        {
            return;
        }
        LittleLoading.Close();
        if (rankList.Count != 0)
        {
            rankList.Clear();
        }
        rankList.AddRange(info.ranking);
        if (rankList.Count == 0)
        {
            HaveNoActivity.gameObject.SetActive(true);
            HaveNoActivity.text = ExlDataMgr.GetText(2747);
            // 10000 marks "not ranked"; the label then shows MaxCount+ whenever MaxCount is
            // smaller.
            MyRank = 10000;
        }
        else
        {
            HaveNoActivity.gameObject.SetActive(false);
            MyRank = info.selfRank;
            // A selfRank of 0 is treated the same as having no rank.
            if (MyRank == 0)
            {
                MyRank = 10000;
            }
            ShowRankList();
        }


        // With MaxCount 100 and MyRank 150 the label reads 100+; with MyRank 7 it reads 7.
        if (MyRank > MaxCount)
        {
            MyRankLabel.text = ExlDataMgr.GetText(2000527) + ":" + orange + GameCoinUtil.ToQianFenHaoString((long)(MaxCount)) + "+[-]";
        }
        else
        {
            MyRankLabel.text = ExlDataMgr.GetText(2000527) + ":" + orange + GameCoinUtil.ToQianFenHaoString((long)(MyRank)) + "[-]";
        }

        // Overrides the rank text when the score is below the threshold. MyScore comes from the
        // last score reply, or is 0 if no score reply has arrived yet.
        if (MyScore < ExlField_PromotePayNew.GetLimitCostRank(ActivityID))
        {
            MyRankLabel.text = ExlDataMgr.GetText(2000527) + ":" + orange + ExlDataMgr.GetText(2000854);
        }
    }

    /// <summary>
    /// Fills the three rows: short rankings are shown whole, and longer ones as a window chosen
    /// around the player.
    /// </summary>
    void ShowRankList()
    {
        // Shows entries 0 to count-1. If the player is unranked and a row is still free, the next
        // row shows the player's own data.
        if (rankList.Count <= 3)
        {
            for (int i = 0; i < rankList.Count; i++)
            {
                RankItemList[i].gameObject.SetActive(true);
                bool self = false;
                string roleName = string.Empty;
                self = Singleton<Game>.Instance.ClientRoleInfo.role_id == rankList[i].ranker.role_id ? true : false;
                if (string.IsNullOrEmpty(rankList[i].ranker.aliance_tag))
                {
                    roleName = rankList[i].ranker.role_name;
                }
                else
                {
                    roleName = "(" + rankList[i].ranker.aliance_tag + ")" + rankList[i].ranker.role_name;
                }

                // Sets MyRank to the 0-based index where the player appears in the short list.
                if (self && MyRank > MaxCount)
                {                   
                    MyRank = i;
                }
                RankItemList[i].InitActivityDetailRankItem(roleName, GameCoinUtil.ToQianFenHaoString((long)rankList[i].ranker.value), rankList[i].rank, self, MaxCount, (rankList[i].ranker.value < LimitCostRank));
            }
            // v is the first unused row index, 0 to 2.
            if (MyRank >= MaxCount && rankList.Count < 3)
            {
                int v = rankList.Count;
                string roleName = string.Empty;

                if (Game.AlliancesMgr.AllianceState)
                {
                    roleName = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Singleton<Game>.Instance.ClientRoleInfo.city_name;

                }
                else
                {
                    roleName = Singleton<Game>.Instance.ClientRoleInfo.city_name;
                }
                RankItemList[v].gameObject.SetActive(true);
                // Rank 999 is passed for the player's own unranked row, with the score from the
                // score reply.
                RankItemList[v].InitActivityDetailRankItem(roleName, GameCoinUtil.ToQianFenHaoString(MyScore), 999, true, MaxCount, (MyScore < LimitCostRank));
            }
        }
        else
        {
            // Longer ranking: find the player's 0-based index, then pick at most three entries to
            // show.
            List<PBIndexRanker> TempRankItemList = new List<PBIndexRanker>();
            long MyRoleID = Singleton<Game>.Instance.ClientRoleInfo.role_id;
            int MyTopRank = 0;
            int myIndex = -1;

            // When the player is not found, MyRank keeps the value set from the reply (selfRank or
            // 10000).
            for (int i = 0; i < rankList.Count; i++)
            {
                if (rankList[i].ranker.role_id == MyRoleID)
                {
                    myIndex = i;
                    MyRank = i;
                    break;
                }
            }

            // Top three shows entries 0 to 2. At or beyond MaxCount it shows the last two entries,
            // and the player's own row is added below. Otherwise it shows the two entries above
            // the player plus the player: index 5 gives entries 3, 4 and 5, with MyTopRank 3.
            if (MyRank < 3)
            {
                for (int i = 0; i < 3; i++)
                {
                    TempRankItemList.Add(rankList[i]);
                }
            }
            else
            {
                int count = rankList.Count;
                if (MyRank >= MaxCount)
                {
                    TempRankItemList.Add(rankList[count - 2]);
                    TempRankItemList.Add(rankList[count - 1]);
                    MyTopRank = count - 2;
                }
                else
                {
                    TempRankItemList.Add(rankList[MyRank - 2]);
                    TempRankItemList.Add(rankList[MyRank - 1]);
                    TempRankItemList.Add(rankList[MyRank]);
                    MyTopRank = MyRank - 2;
                }
            }
            // Back to a 1-based rank for the label and the detail window.
            if (myIndex >= 0)
            {
                MyRank = myIndex + 1;
            }
            // MyTopRank is only logged.
            Debug.Log("rank " + MyTopRank);
            for (int i = 0; i < TempRankItemList.Count; i++)
            {
                RankItemList[i].gameObject.SetActive(true);
                bool self = false;
                string roleName = string.Empty;
                self = Singleton<Game>.Instance.ClientRoleInfo.role_id == TempRankItemList[i].ranker.role_id ? true : false;
                if (string.IsNullOrEmpty(TempRankItemList[i].ranker.aliance_tag))
                {
                    roleName = TempRankItemList[i].ranker.role_name;
                }
                else
                {
                    roleName = "(" + TempRankItemList[i].ranker.aliance_tag + ")" + TempRankItemList[i].ranker.role_name;
                }

                RankItemList[i].InitActivityDetailRankItem(roleName, GameCoinUtil.ToQianFenHaoString((long)TempRankItemList[i].ranker.value), TempRankItemList[i].rank, self, MaxCount, (TempRankItemList[i].ranker.value < LimitCostRank));
            }
            // Exactly two picked entries means the tail case above, so the third row shows the
            // player with their own score.
            if (TempRankItemList.Count == 2)
            {
                string roleName = string.Empty;

                if (Game.AlliancesMgr.AllianceState)
                {
                    roleName = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Singleton<Game>.Instance.ClientRoleInfo.city_name;
                }
                else
                {
                    roleName = Singleton<Game>.Instance.ClientRoleInfo.city_name;
                }
                RankItemList[2].gameObject.SetActive(true);
                RankItemList[2].InitActivityDetailRankItem(roleName, GameCoinUtil.ToQianFenHaoString(MyScore), 999, true, MaxCount, (MyScore < LimitCostRank));
            }
        }
    }

    /// <summary>
    /// Score reply handler: it stores the reply for ClickMyScore and updates MyScore, which
    /// ShowRankList and ClickRank read.
    /// </summary>
    void ShowScore(S2CScoreActivityScore info)
    {
        sendMessage = false;
        if (!this.gameObject.activeSelf)
        {
            return;
        }

        LittleLoading.Close();

        ScoreInfo = info;
        MyScore = info.promotePayScore;

        // The score is drawn underlined in orange, with thousands separators.
        MyPointLabel.text = ExlDataMgr.GetText(2000632) + ":" + orange + "[u]" + GameCoinUtil.ToQianFenHaoString(MyScore) + "[/u][-]";
    }

    /// <summary>
    /// Opens the full ranking window with the score, rank and MaxCount currently stored.
    /// </summary>
    public void ClickRank()
    {
        ComponentBase compentbase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityAllRankDetailNew", -500);
        ActivityAllRankDetailNew sendss = (ActivityAllRankDetailNew)compentbase;
        sendss.InitPayActivityRank(ActivityID, MyScore, MyRank, MaxCount);
    }

    /// <summary>
    /// Collects every RankItem row whose PromotePayID matches this activity and whose Type is 1, in
    /// table order. Each one is turned into a reward entry with reward_gift -1 and passed to the
    /// reward window.
    /// </summary>
    public void ClickReward()
    {
        List<S2CEventRankReward> EventRankRewardList = new List<S2CEventRankReward>();

        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.RankItem.GetRowCount(); i++)
        {
            row = ExlDataMgr.RankItem.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)(row.GetRowField(ExlField_RankItem.PromotePayID)) == ActivityID && (int)(row.GetRowField(ExlField_RankItem.Type)) == 1)
                {
                    S2CEventRankReward EventRankReward = new S2CEventRankReward();
                    string RankingRange = row.GetRowField(ExlField_RankItem.RankingRange).ToString();
                    EventRankReward.ranking_range = RankingRange;
                    EventRankReward.rewards.AddRange(ExlField_RankItem.GetReward(row));
                    EventRankReward.reward_gift = -1;
                    EventRankRewardList.Add(EventRankReward);
                }
            }
        }

        ComponentBase compentbase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityRewardInformation", -500);
        ActivityRewardInformation eventRewardInformation = (ActivityRewardInformation)compentbase;
        eventRewardInformation.InitEventRewardInformation(EventRankRewardList);
    }

    /// <summary>
    /// 获取活动开始星期几
    /// </summary>
    int GetStartWeek(string timestr)
    {
        string[] time = timestr.Split('-');
        if (time.Length != 3)
        {
            return 0;
        }

        int year = int.Parse(time[0]);
        int moth = int.Parse(time[1]);
        int day = int.Parse(time[2]);

        int dayOfWeek = Game.GetDayOfWeek(year, moth, day);
        if (dayOfWeek == 0)
        {
            dayOfWeek = 7;
        }
        return dayOfWeek;
    }
}
