/*
 * Drives the detail panel for one ranked activity. InitActivityDetail takes a table row, a started
 * flag, a countdown and an activity type. It looks for the event-data row that matches the days
 * since server start and the player's or alliance's power, then either fills the reward and rank
 * areas or shows the power needed to join. Server replies arrive through the five Game events
 * subscribed in OnEnable: event info sets the points and then requests or shows ranks, rank
 * replies fill three pooled rows, reward replies fill targets, slider and rank rewards, and record
 * replies open the history window. The integer state field records how far setup got and decides
 * both the messages ClickEvent shows and whether a rank request is sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;


/// <summary>
/// Inspector fields hold the NGUI widgets. The runtime fields are reset in two places: OnEnable
/// resets points and cached lists, and InitActivityDetail resets the state and everything taken
/// from the activity row.
/// </summary>
public class ActivityDetail : ComponentBase
{

    /// <summary>
    /// Shown or hidden only by SetOpenMunitionsShopBtnActivy, which checks it for null before each
    /// use.
    /// </summary>
    public GameObject MunitionsShopBtn;
    /// <summary>
    /// Placeholder label over the rank area. It is shown while state is 1, for events that have not
    /// started, and when the ranking reply is empty; it is hidden whenever ranked rows are drawn.
    /// </summary>
    public UILabel HaveNoActivity;
    /// <summary>
    /// Written only through SetCanNotJoinLabel, so an unassigned reference is tolerated.
    /// </summary>
    public UILabel CanNotJoinLabel;

    /// <summary>
    /// Reset to its top in OnEnable; the other layout passes call RepositionLate after the table
    /// has been repositioned.
    /// </summary>
    public UIScrollView Eventscrollview;

    public UILabel EventDetailTitle;

    public GameObject EventtableOb;
    public GameObject EventRankGetHistroyBtn;
    /// <summary>
    /// ShowPowerRange shows or hides this label's parent object together with the label text.
    /// </summary>
    public UILabel CurrentPowerRange;

    /// <summary>
    /// Exactly one of these two objects is active, chosen from the started flag in
    /// InitActivityDetail.
    /// </summary>
    public GameObject ActivityUnStartObj;
    public GameObject ActivityStartObj;

    public GameObject EventTypeDesBtn;
    public GameObject EventGetWayDesBtn;
    public GameObject EventRankDesBtn;
    public GameObject EventRankTotalDesBtn;

    /// <summary>
    /// The three target thresholds. The slider below gives each target one third of its length, so
    /// a full slider means the third target is reached.
    /// </summary>
    public UILabel TargetLabel1;
    public UILabel TargetLabel2;
    public UILabel TargetLabel3;
    public UISlider slider;
    public UILabel CountDownLable;
    public UILabel MyPointTitle;
    public UILabel MyPointLable;
    public GameObject RanktableOb;

    /// <summary>
    /// Three prize slots. Each slot has a name-and-count label, an icon and a quality frame, and
    /// all three are filled by showtargetReward in the same index order as the reward list.
    /// </summary>
    public UILabel prize1;
    public UITexture prizeIcon1;

    public UILabel prize2;
    public UITexture prizeIcon2;

    public UILabel prize3;
    public UITexture prizeIcon3;

    public UITexture PrizeQualitySpr1;
    public UITexture PrizeQualitySpr2;
    public UITexture PrizeQualitySpr3;

    /// <summary>
    /// Item ids behind the three prize slots, used for tooltips. The value is 0 when a slot shows
    /// an alliance gift or nothing, and ClickIconDown returns at once for 0.
    /// </summary>
    private int Item1 = 0;
    private int Item2 = 0;
    private int Item3 = 0;

    public GameObject RewardTable;
    public GameObject RewardTableTitle;
    public GameObject RewardTableAnchor;

    /// <summary>
    /// Header row for the rank list. Its middle column text differs between alliance-ranked types
    /// and personal types.
    /// </summary>
    public ActivityDetailRankItem RankTitle;

    /// <summary>
    /// Optional gift-purchase block; ShowGiftUI returns early when it is not assigned.
    /// </summary>
    public UpGiftPayInfo PayInfo;

    GameObject RankItemPrefab;
    /// <summary>
    /// Holds exactly three rank rows once SetRankFalse has run. ShowRankList indexes slots 0 to 2
    /// directly, so SetRankFalse (called from OnEnable) must run before any ranking is drawn.
    /// </summary>
    List<ActivityDetailRankItem> RankItemList = new List<ActivityDetailRankItem>();

    string DesLabel;

    string prizeDes;
    string prizeTip;
    string leadersDes;
    string leadersTip;

    string EventTitle;
    string EventDes;
    string EventGetWayDes;
    string EventRankDes;
    string histroydetail;

    /// <summary>
    /// Countdown colours: red while the event has started, green before it starts. Both are set in
    /// ShowAll and PowerNotEnough2.
    /// </summary>
    private Color red = new Color(254.0f / 255.0f, 93.0f / 255.0f, 93.0f / 255.0f);
    private Color green = new Color(160.0f / 255.0f, 1, 131.0f / 255.0f);

    GameObject titlePrefab;
    GameObject GetWayListPrefab;
    GameObject RewardListPrefab;
    GameObject RankListPrefab;

    UITable Eventtable;
    GameObject histroyitem;
    GameObject histroyitemtitle;
    GameObject GetPointsOb;
    GameObject GetPointParent;

    /// <summary>
    /// Icon paths currently shown in the three slots. DownLoadAssetCallback compares finished
    /// downloads against these paths, ignoring case, to reload the right texture.
    /// </summary>
    private string _CurrPrizeIcon1 = string.Empty;
    private string _CurrPrizeIcon2 = string.Empty;
    private string _CurrPrizeIcon3 = string.Empty;

    /// <summary>
    /// Seconds left on the countdown. Update decreases a positive value each frame, while a
    /// negative value is only displayed and no longer changes.
    /// </summary>
    double CountDown = 0L;
    /// <summary>
    /// Not read or written by any of the methods shown.
    /// </summary>
    int AllPoints = 0;
    long Mypoints = 0L;
    /// <summary>
    /// Object value of the chosen event-data row, set by ShowAll. It is 0 until ShowAll has read a
    /// row. Values below 10 select the plain rank-reward table and others the group-based table;
    /// OnClickAllPrizesBtn does nothing while it is 0.
    /// </summary>
    int ob = 0;
    /// <summary>
    /// Activity type passed to InitActivityDetail. It decides alliance versus personal handling
    /// and, when above ActivityType.eventKvk, the cross-server paths.
    /// </summary>
    int EventObjType = 0;
    int eventId = 0;
    int eventType;
    private bool isalliance = false;
    /// <summary>
    /// Power figure shown in the join requirement message. FindExlrow lowers it to the smallest
    /// minimum power among matching rows, and PowerNotEnough overwrites it. OnEnable does not clear
    /// it.
    /// </summary>
    private long power;
    /// <summary>
    /// Points used by the slider and by the player's own appended rank row. showPointsByInfo sets
    /// it, and OnEnable resets it to 0.
    /// </summary>
    private long _myPoints = 0L;

    /// <summary>
    /// Zero-based index of the player or alliance in rankList, where 999 means unknown. It is
    /// compared against the threshold in game config entry 191 to decide when an extra self row is
    /// appended.
    /// </summary>
    private int MyRank = 999;
    List<S2CEventRecord> recordinfo = new List<S2CEventRecord>();
    string timeAfterStr = string.Empty;
    /// <summary>
    /// Last rank-reward list given to SetRankRewardList, handed on to the reward information window
    /// by OnClickAllPrizesBtn.
    /// </summary>
    List<S2CEventRankReward> tempRankrewards = new List<S2CEventRankReward>();
	//记录打开界面的状态
	private int state =1;

    /// <summary>
    /// Counter used to name pooled reward rows Reward101, Reward102 and so on. Nothing shown resets
    /// it, so names keep growing across refreshes.
    /// </summary>
    int rankRewardIndex = 101;

    /// <summary>
    /// Pool of reward rows under RewardTable. GetFreeItemList reuses inactive entries before
    /// creating new ones.
    /// </summary>
    List<ActivityRewardItemList> totalItem = new List<ActivityRewardItemList>();
    /// <summary>
    /// Current ranking. OnEnable clears it so that the next GetEvetnRank asks the server again.
    /// </summary>
    List<PBRanker> rankList = new List<PBRanker>();
    /// <summary>
    /// Pool for GetFreeRankList, which follows the same reuse-inactive-first rule under
    /// RanktableOb.
    /// </summary>
    List<ActivityRankList> templist = new List<ActivityRankList>();

    public List<S2CEventRecord> Recordinfo
    {
        get
        {
            // Returns the live list rather than a copy, so callers see later additions made by
            // EventRecord and the clear done in OnEnable.
            return recordinfo;
        }
    }

    #region 

    /// <summary>
    /// Set to the most recently awakened panel. Nothing shown clears it on disable or destroy.
    /// </summary>
    private static ActivityDetail _instance;

    public static ActivityDetail Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    /// <summary>
    /// Loads the prefabs once per component and caches the UITable that later layout passes
    /// reposition. Eventtable must be set before InitActivityDetail, ShowAll or ClickEvent runs.
    /// </summary>
    void Awake()
    {
        _instance = this;
        titlePrefab = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall") as GameObject;
        histroyitem = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityHistroyItem") as GameObject;
        histroyitemtitle = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityHistroyitemTitle") as GameObject;
        GetPointsOb = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityGetPoints") as GameObject;
        GetWayListPrefab = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityGetWayList") as GameObject;
        RewardListPrefab = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityRewardList") as GameObject;
        RankListPrefab = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityRankList") as GameObject;

        RankItemPrefab = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityDetailRankItem") as GameObject;

        Eventtable = EventtableOb.GetComponent<UITable>();
    }


    /// <summary>
    /// Subscribes to the five Game events. OnDisable removes the same five handlers, so any handler
    /// added here must also be removed there to avoid callbacks reaching a disabled panel.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.EventInfo += this.EventInfo;
        Singleton<Game>.Instance.EventRecord += this.EventRecord;
        Singleton<Game>.Instance.S2CEventRankHandle += this.S2CEventRank;
        Singleton<Game>.Instance.S2CEventRewardsHandle += this.S2CEventRewards;
        Singleton<Game>.Instance.CrossEventRankEve += GetEventRank;

        // Clears cached points, ranking and history. The next rank request and history click then
        // go to the server instead of reusing data from an earlier opening.
        this._myPoints = 0L;

        if (this.rankList != null && this.rankList.Count > 0)
        {
            this.rankList.Clear();
        }
        if (this.recordinfo != null && this.recordinfo.Count > 0)
        {
            this.recordinfo.Clear();
        }

        this.Eventscrollview.ResetPosition();

        // On the first enable this creates the three hidden rank rows. On later enables it just
        // hides them.
        this.SetRankFalse();
    }

    /// <summary>
    /// Must stay symmetrical with OnEnable.
    /// </summary>
    void OnDisable()
    {
        Singleton<Game>.Instance.EventInfo -= this.EventInfo;
        Singleton<Game>.Instance.EventRecord -= this.EventRecord;
        Singleton<Game>.Instance.S2CEventRankHandle -= this.S2CEventRank;
        Singleton<Game>.Instance.S2CEventRewardsHandle -= this.S2CEventRewards;
        Singleton<Game>.Instance.CrossEventRankEve -= GetEventRank;
    }


    /// <summary>
    /// myEvent is the activity row passed to InitActivityDetail, and myEventInfo is the description
    /// row looked up from the activity type and event type.
    /// </summary>
    private ExlRow myEvent;
    private ExlRow myEventInfo;
    private bool isHavaHistory = false;
    CommonUITitleSmall uiTitle;

    bool EventStarted = false;

    Texture myAvater;
    /// <summary>
    /// Ticks the countdown with RealTime.deltaTime. A value that lands exactly on 0 leaves the
    /// label as it was.
    /// </summary>
    void Update()
    {
        if (CountDown > 0.0D)
        {
            CountDown -= RealTime.deltaTime;
            // Adding 1 before truncating rounds the display up: 59.3 seconds left becomes
            // (int)60.3 = 60, and 0.4 still shows 1 instead of 0.
            CountDownLable.text = string.Format(timeAfterStr, DateTimeExtend.ToSmartTimeFormatString((int)(CountDown + 1)));
        }
        else if (CountDown < 0.0D)
        {
            // Once the decrement has pushed the value below zero it is not decremented again, so
            // the label keeps a fixed value. For example, -0.006 is truncated to 0.
            CountDownLable.text = string.Format(timeAfterStr, DateTimeExtend.ToSmartTimeFormatString((int)(CountDown)));
        }

    }

    /// <summary>
    /// Must run after the panel is enabled, because it relies on the rows and prefabs created in
    /// Awake and OnEnable. Steps run in a fixed order: reset state to 1, set title, labels and
    /// countdown, show the no-activity placeholder through ClickEvent, then either load rewards
    /// through ShowAll (state 3) or show the join requirement through PowerNotEnough (state 2).
    /// </summary>
    public void InitActivityDetail(ExlRow line,bool started,double Countdown,int type,string title = null,Texture avater = null)
    {
		//初始化当前状态
		state = 1;
        if (uiTitle == null)
        {
            // The small title is created once and reused on later calls.
            uiTitle = NGUITools.AddChild(this.gameObject,titlePrefab).GetComponent<CommonUITitleSmall>();
        }

        if (uiTitle != null)
        {
            uiTitle.Init(RankTypeTitle(type),0,false);
        }
        EventDetailTitle.text = title;
        EventtableOb.SetActive(false);
        // Default message; PowerNotEnough2 or ClickEvent replaces it later in this call.
        SetCanNotJoinLabel(ExlDataMgr.GetText(2737));
        this.myEvent = line;
        this.EventStarted = started;

        this.CountDown = Countdown;
        // timeAfterStr is the format string Update fills with the remaining time. It differs
        // between started and not-yet-started events.
        if (EventStarted)
        {
            timeAfterStr = ExlDataMgr.GetText(2745);
            ActivityUnStartObj.SetActive(false);
            ActivityStartObj.SetActive(true);
        }
        else
        {
            timeAfterStr = ExlDataMgr.GetText(2746);
            ActivityUnStartObj.SetActive(true);
            ActivityStartObj.SetActive(false);
        }

        this.EventObjType = type;
        // Sets the slider points to 0 before any server info arrives. The label text is formatted
        // from the Mypoints field, which EventInfo sets later.
        showPointsByInfo(0L);
        // Alliance-ranked types take a different middle header text from personal types; the same
        // split appears throughout this class.
        if (EventObjType == (int)ActivityType.allianceTotalPower || EventObjType ==(int)ActivityType.kvkalliance)
        {
            RankTitle.InitActivityDetailRankItemTitle(ExlDataMgr.GetText(2741), ExlDataMgr.GetText(1845), ExlDataMgr.GetText(2715));
        }
        else
        {
            RankTitle.InitActivityDetailRankItemTitle(ExlDataMgr.GetText(2741), ExlDataMgr.GetText(1819), ExlDataMgr.GetText(2715));
        }

        this.myAvater = avater;
        // state is still 1 at this point, so this shows the no-activity placeholder, which ShowAll
        // or PowerNotEnough2 then replaces.
        ClickEvent();


        // With no activity row the table stays hidden and only the placeholder and default texts
        // remain.
        if (myEvent != null)
        {
            eventId = (int)myEvent.GetRowField(ExlField_Event.ID);
            eventType = (int)myEvent.GetRowField(ExlField_Event.EventType);
            // Description texts are looked up by the activity type and the row's event type. When
            // no description row exists, the tooltip strings keep their values from the previous
            // initialisation.
            myEventInfo = ExlField_EventInfo.GetEventInfoLine(type, eventType);
            if (myEventInfo != null)
            {
                EventDes = ExlDataMgr.GetTranslation(myEventInfo.GetRowField(ExlField_EventInfo.Description).ToString());
                EventTitle = ExlDataMgr.GetTranslation(myEventInfo.GetRowField(ExlField_EventInfo.Name).ToString());
                EventGetWayDes = ExlDataMgr.GetText((int)myEventInfo.GetRowField(ExlField_EventInfo.Information));
                EventRankDes = ExlDataMgr.GetText((int)myEventInfo.GetRowField(ExlField_EventInfo.RankText));
            }
            // Finds the data row for the player's days since server start and power; null means
            // the player does not qualify.
            ExlRow line2 = FindExlrow();

            if (line2 != null)
            {
                // The pay group of the data row decides which gift block is shown; 0 hides it.
                this.ShowGiftUI((int)line2.GetRowField(ExlField_EventData.PayGroupID));
            }
            else
            {
                this.ShowGiftUI(0);
            }


            if (line2 != null)
            {
                EventtableOb.SetActive(true);
                // ShowAll must run before the group lookups below because it sets ob, which those
                // lookups use.
                ShowAll(line2);
                long power = 0;
                if (EventObjType != (int)ActivityType.allianceTotalPower && EventObjType != (int)ActivityType.kvkalliance)
                {

                    power = Singleton<Game>.Instance.GetTotalPower();
                }
                else
                {
                    power = Game.AlliancesMgr.AllianceInfo.power;
                }

                // The old group table is keyed by days since server start, the new one by server
                // id. When IfUseNewRewards is true the new range replaces the old one.
                int gameDay = Singleton<Game>.Instance.GameStartDays;
                int group = ExlField_EventGroup.GetEventGroup(ob, gameDay, power);
                string powerRange = ExlField_EventGroup.GetEventPowerRange(ob, gameDay, power);
                if (Game.ActivityMgr.IfUseNewRewards())
                {
                    powerRange = ExlField_EventGroup_New.GetEventPowerRange(ob, Singleton<Game>.Instance.CurrentServerId, power);
                }
                ShowPowerRange(powerRange);
            }
            else
            {
                // Always receives null here, which makes PowerNotEnough compute the least power
                // from the data table.
                PowerNotEnough(line2);
            }
        }

        //积分奖励的table不能贴顶，修正
        Invoke("RefreshTable", 0.05f);
    }
    /// <summary>
    /// Shows the gift block only when paygroupId is non-zero, the ActivityGift module is open and a
    /// matching pay reward exists. In every other case the block is hidden. The activeSelf checks
    /// only avoid redundant SetActive calls.
    /// </summary>
    private void ShowGiftUI(int paygroupId)
    {
        if (PayInfo == null)
        {
            return;
        }

        if (paygroupId == 0 || !Game.FunctionMgr.IsOpenModule(FunctionSwitchType.ActivityGift))
        {
            if (this.PayInfo.gameObject.activeSelf)
            {
                this.PayInfo.gameObject.SetActive(false);
            }

            return;
        }

        S2CPayReward info = getGiftPayInfo(paygroupId);
        if (info != null)
        {
            if (!this.PayInfo.gameObject.activeSelf)
            {
                this.PayInfo.gameObject.SetActive(true);
            }

            PayInfo.InitUpGiftPayInfo(info, true);
        }
        else
        {
            if (this.PayInfo.gameObject.activeSelf)
            {
                this.PayInfo.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Linear search of Game.PayMsg.PayRewardList for the first entry with the given pay group;
    /// returns null for -1 or when none matches.
    /// </summary>
    private S2CPayReward getGiftPayInfo(int PayGroup)
    {
        if (PayGroup == -1)
        {
            return null;
        }

        int len = Game.PayMsg.PayRewardList.Count;
        S2CPayReward reward = null;
        for (int i = 0; i < len; i++)
        {
            reward = Game.PayMsg.PayRewardList[i];
            if (reward != null && reward.payGroup == PayGroup)
            {
                return reward;
            }
        }

        return null;
    }
    /// <summary>
    /// Only the six troop, dead, alliance-power and cross-server ranking types can show the shop
    /// button. Even for those, the ExchangeShop function switch and both ExchangeShopCro checks
    /// must pass.
    /// </summary>
    private void SetOpenMunitionsShopBtnActivy()
    {
        if (EventObjType == (int)ActivityType.rankTroop || EventObjType == (int)ActivityType.rankDead || EventObjType == (int)ActivityType.allianceTotalPower || EventObjType == (int)ActivityType.kvktotalpower
            || EventObjType == (int)ActivityType.kvkkill || EventObjType == (int)ActivityType.kvkalliance)
        {
            ExchangeShopCro data = new ExchangeShopCro();
            if (ExlField_FunctionSwitch.IsOpenFunctionbyId((int)FunctionSwitchType.ExchangeShop) && data.IfOpenAtlastType() && data.IsOpenMunitionsShop())
            {
                if (MunitionsShopBtn != null)
                {
                    MunitionsShopBtn.SetActive(true);
                }
            }
            else
            {
                if (MunitionsShopBtn != null)
                {
                    MunitionsShopBtn.SetActive(false);
                }
            }

        }
        else
        {
            if (MunitionsShopBtn != null)
            {
                MunitionsShopBtn.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Target of the delayed Invoke in InitActivityDetail.
    /// </summary>
    void RefreshTable()
    {
        Eventtable.Reposition();
    }
    public void OpenGetWayWindows()
    {
        var win = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityGetWay");
        ActivityGetWay control = win as ActivityGetWay;
        // Passes the cached obtain-way text and the activity row to the new window.
        control.InitActivityGetWay(EventGetWayDes, myEvent);
    }

    /// <summary>
    /// Draws the rank-1 reward entries of the given list into RewardTable. All pooled rows are
    /// hidden first, so GetFreeItemList can reuse them. A null list leaves the table empty but
    /// keeps its title and anchor visible.
    /// </summary>
    void SetRankRewardList(List<S2CEventRankReward> rankrewards)
    {
        tempRankrewards = rankrewards;
        for (int i = 0; i < RewardTable.transform.childCount; i++)
        {
            RewardTable.transform.GetChild(i).gameObject.SetActive(false);
        }

        RewardTableAnchor.gameObject.SetActive(true);
        RewardTableTitle.gameObject.SetActive(true);
        if (rankrewards == null)
        {
            return;
        }
        for (int i = 0; i < rankrewards.Count; i++)
        {
            // ranking_range is "from,to". An entry is drawn only when rank 1 falls inside it:
            // "1,1" or "1,3" qualifies, "2,5" is skipped. A value without a comma makes range[1]
            // out of bounds, and non-numeric parts make int.Parse throw.
            string[] range = rankrewards[i].ranking_range.Split(',');
            if (1 >= int.Parse(range[0]) && 1 <= int.Parse(range[1]))
            {
                // A gift level other than -1 adds one row with the alliance gift's icon and name
                // and a count of "1".
                int type = -1;
                type = rankrewards[i].reward_gift;
                if (type != -1)
                {
                    ActivityRewardItemList ray = GetFreeItemList();
                    ray.gameObject.name = "Reward" + rankRewardIndex;
                    ray.Init(ExlField_AllianceGift.GetGiftIcon(GetgiftID(type)), ExlField_AllianceGift.GetGiftName(GetgiftID(type)), "1", 0L, false);
                    rankRewardIndex++;
                }
                for (int j = 0; j < rankrewards[i].rewards.Count; j++)
                {
                    // The -1 defaults are overwritten right away, so a row is skipped only when
                    // the data itself holds -1 in type or arg1.
                    int arg1_1 = -1;
                    arg1_1 = rankrewards[i].rewards[j].type;
                    int arg1_2 = -1;
                    arg1_2 = (int)rankrewards[i].rewards[j].arg1;
                    int arg1_3 = -1;
                    arg1_3 = rankrewards[i].rewards[j].arg2;
                    if (arg1_1 != -1 && arg1_2 != -1)
                    {
                        ActivityRewardItemList ray = GetFreeItemList();
                        ray.gameObject.name = "Reward" + rankRewardIndex;
                        ray.InitById(arg1_1, arg1_2, arg1_3);
                        rankRewardIndex++;
                    }
                }
            }
        }
        // One reposition after all rows are placed, so the table lays out reused and new rows
        // together.
        RewardTable.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Returns the first inactive pooled row after activating it. Otherwise it instantiates a new
    /// row under RewardTable and adds it to the pool. Destroyed entries are skipped but never
    /// removed.
    /// </summary>
    ActivityRewardItemList GetFreeItemList()
    {
        for (int i = 0; i < totalItem.Count; i++)
        {
            if (totalItem[i] != null && !totalItem[i].gameObject.activeSelf)
            {
                totalItem[i].gameObject.SetActive(true);
                return totalItem[i];
            }
        }
        GameObject go = NGUITools.AddChild(RewardTable, RewardListPrefab);
        ActivityRewardItemList script = go.GetComponent<ActivityRewardItemList>();
        totalItem.Add(script);
        return script;
    }

    /// <summary>
    /// Scans EventData for the first row with the same Object and EventType as myEvent whose day
    /// window and power window both contain the current values. Power is the alliance's for
    /// alliance-ranked types and the player's total otherwise. Table order decides ties. Returns
    /// null when nothing matches.
    /// </summary>
    private ExlRow FindExlrow()
    {
        long power = 0;
        if (EventObjType != (int)ActivityType.allianceTotalPower && EventObjType != (int)ActivityType.kvkalliance)
        {
            power = Singleton<Game>.Instance.GetTotalPower();
        }
        else
        {
            power = Game.AlliancesMgr.AllianceInfo.power;
        }

        int GameStartDays = Singleton<Game>.Instance.GameStartDays;

        ExlRow dataline = null;

        // The loop bound includes GetRowCount itself; the null check below skips any index that
        // yields no row.
        for (int i = 0; i <= ExlDataMgr.EventData.GetRowCount(); i++)
        {

            dataline = ExlDataMgr.EventData.GetRowByIndex(i);
            if (dataline != null && (int)myEvent.GetRowField(ExlField_Event.Object) == (int)dataline.GetRowField(ExlField_EventData.Object) && (int)myEvent.GetRowField(ExlField_Event.EventType) == (int)dataline.GetRowField(ExlField_EventData.EventType))
            {
                //开服天数是否相等无所谓  判断的是开服天数是否在对应的AreaStart中
                string[] AreaStart = dataline.GetRowField(ExlField_EventData.AreaStart).ToString().Split(',');
                string[] PowerRange = dataline.GetRowField(ExlField_EventData.PowerRange).ToString().Split(',');
                // Rows whose AreaStart or PowerRange does not split into exactly two parts are
                // ignored.
                if (AreaStart.Length == 2 && PowerRange.Length == 2)
                {
                    long minPower = long.Parse(PowerRange[0]);
                    long maxPower = long.Parse(PowerRange[1]);
                    // Updates the power field, not the local power: it ends up holding the
                    // smallest minimum power among matching rows. The local variable shadows the
                    // field inside this method.
                    if (this.power == 0)
                    {
                        this.power = minPower;
                    }
                    else if (minPower < this.power)
                    {
                        this.power = minPower;
                    }
                    // Case with both windows closed: for example, day 12 in "10,20" and power
                    // 80000 in "50000,100000" returns this row.
                    if (GameStartDays >= int.Parse(AreaStart[0]) && GameStartDays <= int.Parse(AreaStart[1]) && power >= minPower && power <= maxPower)
                    {
                        return dataline;
                    }
                    // A maximum power of -1 leaves the power window open at the top, so only power
                    // >= minPower and the day window are checked.
                    if (maxPower == -1)
                    {
                        if (power >= minPower)
                        {
                            if (GameStartDays >= int.Parse(AreaStart[0]) && GameStartDays <= int.Parse(AreaStart[1]))
                            {
                                return dataline;
                            }
                        }
                    }
                    // An end day of -1 leaves the day window open, so only the start day and the
                    // closed power window are checked.
                    if (int.Parse(AreaStart[1]) == -1)
                    {
                        if (GameStartDays >= int.Parse(AreaStart[0]))
                        {
                            if (power >= minPower && power <= maxPower)
                            {
                                return dataline;
                            }
                        }
                    }
                    // Both ends open. For example, AreaStart "1,-1", PowerRange "100000,-1", day
                    // 30 and power 250000 fail all three earlier checks (30 <= -1 and 250000 <= -1
                    // are false) and are matched here.
                    if (maxPower == -1 && int.Parse(AreaStart[1]) == -1)
                    {
                        if (power >= minPower)
                        {
                            if (GameStartDays >= int.Parse(AreaStart[0]))
                            {
                                return dataline;
                            }
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Called only when a data row was found. It marks the panel as loaded (state 3), resets the
    /// reward area, records the row's Object into ob, and fills point targets from the table only
    /// while the event has not started. A started event gets its targets from the server's
    /// S2CEventRewards reply instead.
    /// </summary>
    protected void ShowAll(ExlRow dataline)
    {
        if (EventStarted)
        {
            CountDownLable.color = red;
        }
        else
        {
            CountDownLable.color = green;
        }

		//设置状态为初始化完成状态
		state = 3;
        // InitEventDetail clears all reward widgets through SetRewardNull, so it must run before
        // showPointsReward fills them.
        InitEventDetail();
        ob = (int)dataline.GetRowField(ExlField_EventData.Object);
        if (!EventStarted)
        {
            showPointsReward(dataline);
        }
        Eventtable.Reposition();
        Eventscrollview.RepositionLate();
    }

    /// <summary>
    /// Expects "min,max" and writes "label: min+" when max is "-1", or "label: min~max" otherwise.
    /// The numbers are formatted with GameCoinUtil.ToQianFenHaoString inside NGUI colour tags. Any
    /// other shape hides the range row and empties the label.
    /// </summary>
    private void ShowPowerRange(string powerrange)
    {
        string[] PowerRange = powerrange.Split(',');
        if (PowerRange.Length == 2)
        {
            CurrentPowerRange.transform.parent.gameObject.SetActive(true);
            if (PowerRange[1] == "-1")
            {
                CurrentPowerRange.text = "[FAD782]" + ExlDataMgr.GetText(2000646) + ":[-][9BFF7C]" + GameCoinUtil.ToQianFenHaoString(long.Parse(PowerRange[0])) + "+";
            }
            else
            {
                CurrentPowerRange.text = "[FAD782]" + ExlDataMgr.GetText(2000646) + ":[-][9BFF7C]" + GameCoinUtil.ToQianFenHaoString(long.Parse(PowerRange[0])) + "~" + GameCoinUtil.ToQianFenHaoString(long.Parse(PowerRange[1]));
            }
        }
        else
        {
            CurrentPowerRange.transform.parent.gameObject.SetActive(false);
            CurrentPowerRange.text = string.Empty;
        }
    }

    /// <summary>
    /// 点击GetHistory按钮获取历史记录
    /// </summary>
    private void EventRank()
    {
        // Same flow as OnClickHistroyBtn: with no cached records it shows a 10-second loading
        // overlay and asks the server, and EventRecord opens the window when the reply arrives.
        // Otherwise it reopens the window from curInfo.
        if (recordinfo.Count == 0)
        {
            LittleLoading.Open(10F);
            GameSendMsg.C2SEventrecord(EventObjType);
        }
        else
        {
            var win = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityHistroyDetail");
            (win as ActivityHistroyDetai).InitHistroyDetail(curInfo.activityType, curInfo);
        }
    }

    /// <summary>
    /// Maps an activity type to its title text. The plain cases and the cross-server cases share
    /// texts in pairs, and an unlisted type gives an empty title.
    /// </summary>
    private string RankTypeTitle(int type)
    {
        switch (type)
        {
            case 1:
                return ExlDataMgr.GetText(2704);
            case 2:
                return ExlDataMgr.GetText(2701);
            case (int)ActivityType.allianceTotalPower:
                return ExlDataMgr.GetText(2702);
            case (int)ActivityType.kvktotalpower:
                return ExlDataMgr.GetText(2704);
            case (int)ActivityType.kvkkill:
                return ExlDataMgr.GetText(2701);
            case (int)ActivityType.kvkalliance:
                return ExlDataMgr.GetText(2702);
            case 4:
                return ExlDataMgr.GetText(2703);
            default:
                return string.Empty;
        }
    }
    /// <summary>
    /// Sets the power field to the requirement shown in the cannot-join message, then calls
    /// PowerNotEnough2. With a row, the row's minimum power is used if its day window and
    /// Object/EventType match. With null, the least power comes from
    /// ExlField_EventData.GetLeastPower for this activity, day count and server.
    /// </summary>
    private void PowerNotEnough(ExlRow dataline)
    {
        int Object = (int)myEvent.GetRowField(ExlField_Event.Object);
        int EventType = (int)myEvent.GetRowField(ExlField_Event.EventType);
        if (dataline != null)
        {
            string[] AreaStart = dataline.GetRowField(ExlField_EventData.AreaStart).ToString().Split(',');
            // The ternary is evaluated first. If AreaStart has two parts, the start day has been
            // reached and the end is "-1", it yields true; otherwise it yields whether the day is
            // within the end day. That result is then combined with the Object and EventType
            // match.
            if (((AreaStart.Length == 2 && Singleton<Game>.Instance.GameStartDays >= int.Parse(AreaStart[0]) && AreaStart[1] == "-1") ? true : Singleton<Game>.Instance.GameStartDays <= int.Parse(AreaStart[1])) && ((int)dataline.GetRowField(ExlField_EventData.Object) == Object && (int)dataline.GetRowField(ExlField_EventData.EventType) == EventType))
            {
                string PowerRange = dataline.GetRowField(ExlField_EventData.PowerRange).ToString();
                string[] nums = PowerRange.Split(',');
                power = long.Parse(nums[0]);
                PowerNotEnough2();
            }
        }
        else
        {
            power = ExlField_EventData.GetLeastPower(Object, EventType, Singleton<Game>.Instance.GameStartDays,Singleton<Game>.Instance.CurrentServerId);
            PowerNotEnough2();
        }
    }
    /// <summary>
    /// Marks the panel as too weak to join (state 2), colours the countdown, and writes the
    /// requirement from the power field using the personal or alliance text. This gives ClickEvent
    /// the same message again for state 2.
    /// </summary>
    private void PowerNotEnough2()
    {
		state = 2;
        if (EventStarted)
        {
            CountDownLable.color = red;
        }
        else
        {
            CountDownLable.color = green;
        }
        if (EventObjType != (int)ActivityType.allianceTotalPower && EventObjType != (int)ActivityType.kvkalliance)
        {
         
            SetCanNotJoinLabel(string.Format(ExlDataMgr.GetText(2738), GameCoinUtil.ToQianFenHaoString(power)));
        }
        else
        {
            SetCanNotJoinLabel(string.Format(ExlDataMgr.GetText(2739), GameCoinUtil.ToQianFenHaoString(power)));
        }

        Eventtable.Reposition();
        Eventscrollview.RepositionLate();
    }

    /// <summary>
    /// The empty default clears the label; a missing label is skipped.
    /// </summary>
    private void SetCanNotJoinLabel(string text = "")
    {
        if (CanNotJoinLabel != null)
        {
            CanNotJoinLabel.text = text;
        }
    }


    /// <summary>
    /// Picks the personal or alliance reward texts and sets isalliance, which EventInfo later uses
    /// to choose user or alliance points. It then clears the reward widgets. It returns without
    /// changes when no activity row is set.
    /// </summary>
    void InitEventDetail()
    {
        if (myEvent == null)
        {
            return;
        }
        EventtableOb.SetActive(true);
        HaveNoActivity.gameObject.SetActive(false);
        if (EventObjType != (int)ActivityType.allianceTotalPower && EventObjType !=(int)ActivityType.kvkalliance)
        {
            isalliance = false;
            prizeDes = ExlDataMgr.GetText(2711);
            prizeTip = ExlDataMgr.GetText(2713);
            leadersDes = ExlDataMgr.GetText(2718);
            leadersTip = ExlDataMgr.GetText(2719);
        }
        else
        {
            isalliance = true;
            prizeDes = ExlDataMgr.GetText(2726);
            prizeTip = ExlDataMgr.GetText(2727);
            leadersDes = ExlDataMgr.GetText(2728);
            leadersTip = ExlDataMgr.GetText(2729);
        }
        SetRewardNull();
    }


    #region 服务器返回消息
    /// <summary>
    /// Server event info handler. It marks the panel as loaded, stores the personal or alliance
    /// points depending on isalliance, and replaces the power range with the one for the server's
    /// group id (new table when IfUseNewRewards is true). It then requests or shows the ranking.
    /// </summary>
    private void EventInfo(S2CEventInfo info)
    {
		state =3;
        //我的积分
        if (isalliance)
        {
            Mypoints = info.alliance_point;
        }
        else
        {
            Mypoints = info.user_point;
        }
        showPointsByInfo(Mypoints);
        //设置总力量范围
        string powerRange = ExlField_EventGroup.GetEventPowerRangeBygroup(info.group_id);
        if (Game.ActivityMgr.IfUseNewRewards())
        {
            powerRange = ExlField_EventGroup_New.GetEventPowerRangeBygroup(info.group_id);
        }
        ShowPowerRange(powerRange);
        GetEvetnRank();
    }

    /// <summary>
    /// 积分显示
    /// </summary>
    /// <param name="myPoints"></param>
    private void showPointsByInfo(long myPoints)
    {
        // The argument goes to _myPoints, which drives the slider and the self rank row. The label
        // below is formatted from the Mypoints field instead.
        this._myPoints = myPoints;
        if (EventObjType != (int)ActivityType.allianceTotalPower && EventObjType != (int)ActivityType.kvkalliance)
        {
            MyPointTitle.text = ExlDataMgr.GetText(2707) + " ";
        }
        else
        {
            MyPointTitle.text = ExlDataMgr.GetText(2770) + " ";
        }
        MyPointLable.text = GameCoinUtil.ToQianFenHaoString(Mypoints);
    }

    /// <summary>
    /// 策划给了表里面，从表里拿数据
    /// </summary>
    /// <param name="line"></param>
    private void showPointsReward(ExlRow line)
    {
        // Builds an S2CEventRewards object from the data row, in the same shape the server sends,
        // and passes it to the same handler a server reply would reach. Point targets come from
        // the three Target columns. Rank rewards come from the plain table for ob below 10, and
        // otherwise from ExlField_RankReward_NewTwo for the power group.
        if (line == null)
        {
            return;
        }
        // Targets that are empty or "0" are not added. S2CEventRewards then reads missing targets
        // as 0 and showtargetReward leaves their slots unset.
        S2CEventRewards rewardInfo = new S2CEventRewards();

        string target1 = (string)line.GetRowField(ExlField_EventData.Target_1);
        string target2 = (string)line.GetRowField(ExlField_EventData.Target_2);
        string target3 = (string)line.GetRowField(ExlField_EventData.Target_3);
        if (!string.IsNullOrEmpty(target1) && target1 != "0")
        {
            S2CEventReward reward1 = new S2CEventReward();
            reward1.target_point = long.Parse(target1);

            int arg1_1 = (int)line.GetRowField(ExlField_EventData.Arg1_1);
            string arg1_2 = (string)line.GetRowField(ExlField_EventData.Arg1_2);
            int arg1_3 = (int)line.GetRowField(ExlField_EventData.Arg1_3);
            PBReward reward = new PBReward();
            reward.type = arg1_1;
            // The item argument is stored as text in the table; a non-numeric value makes
            // int.Parse throw and stops the whole reward setup.
            reward.arg1 = int.Parse(arg1_2);
            reward.arg2 = arg1_3;
            reward1.target_reward = reward;

            rewardInfo.rewards.Add(reward1);
        }

        if (!string.IsNullOrEmpty(target2) && target2 != "0")
        {
            S2CEventReward reward2 = new S2CEventReward();
            reward2.target_point = long.Parse(target2);

            int arg1_1 = (int)line.GetRowField(ExlField_EventData.Arg2_1);
            string arg1_2 = (string)line.GetRowField(ExlField_EventData.Arg2_2);
            int arg1_3 = (int)line.GetRowField(ExlField_EventData.Arg2_3);

            PBReward reward = new PBReward();
            reward.type = arg1_1;
            reward.arg1 = int.Parse(arg1_2);
            reward.arg2 = arg1_3;
            reward2.target_reward = reward;

            rewardInfo.rewards.Add(reward2);
        }

        if (!string.IsNullOrEmpty(target3) && target3 != "0")
        {
            S2CEventReward reward3 = new S2CEventReward();
            reward3.target_point = long.Parse(target3);

            int arg1_1 = (int)line.GetRowField(ExlField_EventData.Arg3_1);
            string arg1_2 = (string)line.GetRowField(ExlField_EventData.Arg3_2);
            int arg1_3 = (int)line.GetRowField(ExlField_EventData.Arg3_3);

            PBReward reward = new PBReward();
            reward.type = arg1_1;
            reward.arg1 = int.Parse(arg1_2);
            reward.arg2 = arg1_3;
            reward3.target_reward = reward;

            rewardInfo.rewards.Add(reward3);

        }

        //排行榜奖励
        if (ob < 10)
        {
            // Plain table keyed by ob. Every rank entry always gets exactly three rewards, even
            // when some columns are empty.
            List<ExlRow> rankrewards = ExlField_RankReward.GetActivityRankRewardLines(ob);
            for (int i = 0; i < rankrewards.Count; i++)
            {
                if (rankrewards[i] == null)
                {
                    continue;
                }
                S2CEventRankReward rankreward = new S2CEventRankReward();

                string rankingRange = (string)rankrewards[i].GetRowField(ExlField_RankReward.RankingRange);
                int rewardGift = (int)rankrewards[i].GetRowField(ExlField_RankReward.RewardGift);
                rankreward.ranking_range = rankingRange;
                rankreward.reward_gift = rewardGift;

                PBReward reward1 = new PBReward();
                int arg1_1 = (int)rankrewards[i].GetRowField(ExlField_RankReward.RewardArg1_1);
                string arg1_2 = (string)rankrewards[i].GetRowField(ExlField_RankReward.RewardArg1_2);
                int arg1_3 = (int)rankrewards[i].GetRowField(ExlField_RankReward.RewardArg1_3);
                reward1.type = arg1_1;
                reward1.arg1 = int.Parse(arg1_2);
                reward1.arg2 = arg1_3;
                PBReward reward2 = new PBReward();
                int arg2_1 = (int)rankrewards[i].GetRowField(ExlField_RankReward.RewardArg2_1);
                string arg2_2 = (string)rankrewards[i].GetRowField(ExlField_RankReward.RewardArg2_2);
                int arg2_3 = (int)rankrewards[i].GetRowField(ExlField_RankReward.RewardArg2_3);
                reward2.type = arg2_1;
                reward2.arg1 = int.Parse(arg2_2);
                reward2.arg2 = arg2_3;
                PBReward reward3 = new PBReward();
                int arg3_1 = (int)rankrewards[i].GetRowField(ExlField_RankReward.RewardArg3_1);
                string arg3_2 = (string)rankrewards[i].GetRowField(ExlField_RankReward.RewardArg3_2);
                int arg3_3 = (int)rankrewards[i].GetRowField(ExlField_RankReward.RewardArg3_3);
                reward3.type = arg3_1;
                reward3.arg1 = int.Parse(arg3_2);
                reward3.arg2 = arg3_3;

                rankreward.rewards.Add(reward1);
                rankreward.rewards.Add(reward2);
                rankreward.rewards.Add(reward3);

                rewardInfo.rankRewards.Add(rankreward);
            }
        }
        else
        {
            // Group lookup uses alliance power for alliance-ranked types and the player's total
            // power otherwise, the same rule as FindExlrow.
            long powerVlaue = 0;
            if (EventObjType != (int)ActivityType.allianceTotalPower && EventObjType != (int)ActivityType.kvkalliance)
            {
                powerVlaue = Singleton<Game>.Instance.GetTotalPower();
            }
            else
            {
                powerVlaue = Game.AlliancesMgr.AllianceInfo.power;
            }

            int group = 0;

            // The new group table is keyed by server id and the old one by days since server
            // start. Either way the power range label is refreshed here as a side effect.
            if (Game.ActivityMgr.IfUseNewRewards())
            {
                group = ExlField_EventGroup_New.GetEventGroup(ob, Singleton<Game>.Instance.CurrentServerId, powerVlaue);
                string powerRange = ExlField_EventGroup_New.GetEventPowerRange(ob, Singleton<Game>.Instance.CurrentServerId, powerVlaue);
                ShowPowerRange(powerRange);
            }
            else
            {
                int gameDay = Singleton<Game>.Instance.GameStartDays;
                group = ExlField_EventGroup.GetEventGroup(ob, gameDay, powerVlaue);
                string powerRange = ExlField_EventGroup.GetEventPowerRange(ob, gameDay, powerVlaue);
                ShowPowerRange(powerRange);
            }

            GameDebug.Log("group " + group);
            List<ExlRow> rankrewards = ExlField_RankReward_NewTwo.GetActivityRankRewardLines(group);
            for (int i = 0; i < rankrewards.Count; i++)
            {
                if (rankrewards[i] == null)
                {
                    continue;
                }
                S2CEventRankReward rankreward = new S2CEventRankReward();

                string rankingRange = (string)rankrewards[i].GetRowField(ExlField_RankReward_NewTwo.RankingRange);
                int rewardGift = (int)rankrewards[i].GetRowField(ExlField_RankReward_NewTwo.RewardGift);
                rankreward.ranking_range = rankingRange;
                rankreward.reward_gift = rewardGift;

                PBReward reward1 = new PBReward();
                int arg1_1 = (int)rankrewards[i].GetRowField(ExlField_RankReward_NewTwo.RewardArg1_1);
                string arg1_2 = (string)rankrewards[i].GetRowField(ExlField_RankReward_NewTwo.RewardArg1_2);
                int arg1_3 = (int)rankrewards[i].GetRowField(ExlField_RankReward_NewTwo.RewardArg1_3);
                reward1.type = arg1_1;
                reward1.arg1 = int.Parse(arg1_2);
                reward1.arg2 = arg1_3;
                PBReward reward2 = new PBReward();
                int arg2_1 = (int)rankrewards[i].GetRowField(ExlField_RankReward_NewTwo.RewardArg2_1);
                string arg2_2 = (string)rankrewards[i].GetRowField(ExlField_RankReward_NewTwo.RewardArg2_2);
                int arg2_3 = (int)rankrewards[i].GetRowField(ExlField_RankReward_NewTwo.RewardArg2_3);
                reward2.type = arg2_1;
                reward2.arg1 = int.Parse(arg2_2);
                reward2.arg2 = arg2_3;
                PBReward reward3 = new PBReward();
                int arg3_1 = (int)rankrewards[i].GetRowField(ExlField_RankReward_NewTwo.RewardArg3_1);
                string arg3_2 = (string)rankrewards[i].GetRowField(ExlField_RankReward_NewTwo.RewardArg3_2);
                int arg3_3 = (int)rankrewards[i].GetRowField(ExlField_RankReward_NewTwo.RewardArg3_3);
                reward3.type = arg3_1;
                reward3.arg1 = int.Parse(arg3_2);
                reward3.arg2 = arg3_3;

                rankreward.rewards.Add(reward1);
                rankreward.rewards.Add(reward2);
                rankreward.rewards.Add(reward3);

                rewardInfo.rankRewards.Add(rankreward);
            }
        }
        // Calls the reward handler directly, so table-based and server-based rewards share one
        // display path.
        S2CEventRewards(rewardInfo);
    }

    /// <summary>
    /// 显示当前阶段目标和积分奖励
    /// </summary>
    /// <param name="rewards"></param>
    private void S2CEventRewards(S2CEventRewards rewards)
    {
        // Shows up to three point targets and the progress slider, then the prize slots and the
        // rank-1 reward list, and finally repositions the layout. A missing target counts as 0.
        if (rewards == null)
        {
            return;
        }

        long target_point_1 = 0L;
        long target_point_2 = 0L;
        long target_point_3 = 0L;

        if (rewards.rewards != null && rewards.rewards.Count > 0 && rewards.rewards[0] != null)
        {
            target_point_1 = rewards.rewards[0].target_point;
        }
        if (rewards.rewards != null && rewards.rewards.Count > 1 && rewards.rewards[1] != null)
        {
            target_point_2 = rewards.rewards[1].target_point;
        }
        if (rewards.rewards != null && rewards.rewards.Count > 2 && rewards.rewards[2] != null)
        {
            target_point_3 = rewards.rewards[2].target_point;
        }
        TargetLabel1.text = GameCoinUtil.ToQianFenHaoString(target_point_1);
        TargetLabel2.text = GameCoinUtil.ToQianFenHaoString(target_point_2);
        TargetLabel3.text = GameCoinUtil.ToQianFenHaoString(target_point_3);

            // Each reached target fills one third. With targets 100, 300 and 600 and 200 points:
            // (200-100)/(300-100)/3 + 1/3 = 0.5. With 50 points: 50/(100*3) ≈ 0.167. When all
            // three targets are 0 no comparison is true and the slider is full.
            if (_myPoints < target_point_1)
            {
                slider.value =(float)_myPoints / (float)(target_point_1 * 3);
            }
            else if (_myPoints < target_point_2)
            {
                slider.value = (_myPoints - target_point_1) / (target_point_2 - (float)target_point_1) / 3 + 1.0f / 3;
            }
            else if (_myPoints < target_point_3)
            {
                slider.value = (_myPoints - target_point_2) / (target_point_3 - (float)target_point_2) / 3 + 2.0f / 3;
            }
            else
            {
                slider.value = 1.0f;
            }

        // Prize slots first, then the rank rewards, which also stores the list for
        // OnClickAllPrizesBtn.
        showtargetReward(rewards);
        SetRankRewardList(rewards.rankRewards);
        Eventtable.Reposition();
        Eventscrollview.RepositionLate();
    }

    /// <summary>
    /// Fills each of the three prize slots from the matching reward entry. An entry with a target
    /// reward shows that reward's name, count, icon and item quality frame. An entry without one
    /// shows the alliance gift for its gift level with Item set to 0. A slot with no entry at all
    /// keeps what SetRewardNull left.
    /// </summary>
    void showtargetReward(S2CEventRewards rewards)
    {
        if (rewards == null)
        {
            return;
        }

        // -1 marks a slot whose entry or target_reward is missing; only the type value is checked
        // afterwards.
        int type_1 = -1;
        long arg1_1 = -1L;
        int arg2_1 = -1;
        int type_2 = -1;
        long arg1_2 = -1L;
        int arg2_2 = -1;
        int type_3 = -1;
        long arg1_3 = -1L;
        int arg2_3 = -1;
        if (rewards.rewards != null && rewards.rewards.Count > 0 && rewards.rewards[0] != null && rewards.rewards[0].target_reward != null)
        {
            type_1 = rewards.rewards[0].target_reward.type;
            arg1_1 = rewards.rewards[0].target_reward.arg1;
            arg2_1 = rewards.rewards[0].target_reward.arg2;
        }
        if (rewards.rewards != null && rewards.rewards.Count > 1 && rewards.rewards[1] != null && rewards.rewards[1].target_reward != null)
        {
            type_2 = rewards.rewards[1].target_reward.type;
            arg1_2 = rewards.rewards[1].target_reward.arg1;
            arg2_2 = rewards.rewards[1].target_reward.arg2;
        }
        if (rewards.rewards != null && rewards.rewards.Count > 2 && rewards.rewards[2] != null && rewards.rewards[2].target_reward != null)
        {
            type_3 = rewards.rewards[2].target_reward.type;
            arg1_3 = rewards.rewards[2].target_reward.arg1;
            arg2_3 = rewards.rewards[2].target_reward.arg2;
        }
        if (type_1 != -1)
        {
            // arg1 from 10001 to 10009 shows a count of 1 instead of arg2. For example, arg1 10005
            // with arg2 5000 shows "× 1", while 10010 and 10011 show "× 5000".
            if (arg1_1 > 10000 && arg1_1 < 10011 && arg1_1!=10010)//金矿，食物，钢铁特殊处理
            {
                prize1.text = RewardText(type_1, arg1_1, arg2_1) + "\n× 1 ";
            }
            else
            {
                prize1.text = RewardText(type_1, arg1_1, arg2_1) + "\n× " + arg2_1;
            }
            // Stored so ClickIcon1 can open the item tooltip.
            Item1 = (int)arg1_1;
            _CurrPrizeIcon1 = RewardIcon(type_1, arg1_1, arg2_1);
            // The callback reloads the icon once an asset that was still downloading arrives,
            // matched by path in DownLoadAssetCallback.
            this.prizeIcon1.mainTexture = GameAssetCache.LoadTexture(_CurrPrizeIcon1,true,true,true,true,true,null, new DownLoadEndCallback(DownLoadAssetCallback));

            // The quality frame is looked up from the item id in the item table.
            int quality1 = ExlField_Item.GetItemQua(Item1);
            string path1 = GameAssetCache.GetQualityPath(quality1);
            PrizeQualitySpr1.mainTexture = GameAssetCache.LoadTexture(path1, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
        else
        {
            // Alliance gift case. The gift level maps to a gift id through GetgiftID. Item stays
            // 0, so clicking the icon shows nothing and the quality frame is looked up for item 0.
            Item1 = 0;
            if (rewards.rewards != null && rewards.rewards.Count > 0 && rewards.rewards[0] != null)
            {
                int gift = rewards.rewards[0].alliance_gift;
                _CurrPrizeIcon1 = ExlField_AllianceGift.GetGiftIcon(GetgiftID(gift));
                prizeIcon1.mainTexture = GameAssetCache.LoadTexture(_CurrPrizeIcon1, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                prize1.text = ExlField_AllianceGift.GetGiftName(GetgiftID(gift));

                int quality1 = ExlField_Item.GetItemQua(Item1);
                string path1 = GameAssetCache.GetQualityPath(quality1);
                PrizeQualitySpr1.mainTexture = GameAssetCache.LoadTexture(path1, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
            }
        }

        // Same rules as slot one, with a slightly different count spacing in the label.
        if (type_2 != -1)
        {
            if (arg1_2 > 10000 && arg1_2 < 10011 && arg1_2 != 10010)//金矿，食物，钢铁特殊处理
            {
                prize2.text = RewardText(type_2, arg1_2, arg2_2) + "\n×  1 ";
            }
            else
            {
                prize2.text = RewardText(type_2, arg1_2, arg2_2) + "\n×  " + arg2_2;
            }
            Item2 = (int)arg1_2;
            _CurrPrizeIcon2 = RewardIcon(type_2, arg1_2, arg2_2);
            this.prizeIcon2.mainTexture = GameAssetCache.LoadTexture(_CurrPrizeIcon2, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));

            int quality1 = ExlField_Item.GetItemQua(Item2);
            string path1 = GameAssetCache.GetQualityPath(quality1);
            PrizeQualitySpr2.mainTexture = GameAssetCache.LoadTexture(path1, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
        else
        {
            Item2 = 0;
            if (rewards.rewards != null && rewards.rewards.Count > 1 && rewards.rewards[1] != null)
            {
                int gift = rewards.rewards[1].alliance_gift;
                _CurrPrizeIcon2 = ExlField_AllianceGift.GetGiftIcon(GetgiftID(gift));
                prizeIcon2.mainTexture = GameAssetCache.LoadTexture(_CurrPrizeIcon2, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                prize2.text = ExlField_AllianceGift.GetGiftName(GetgiftID(gift));

                int quality1 = ExlField_Item.GetItemQua(Item2);
                string path1 = GameAssetCache.GetQualityPath(quality1);
                PrizeQualitySpr2.mainTexture = GameAssetCache.LoadTexture(path1, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
            }
        }
        // Same rules as slot one for the third reward entry.
        if (type_3 != -1)
        {
            if (arg1_3 > 10000 && arg1_3 < 10011 && arg1_3 != 10010)//金矿，食物，钢铁特殊处理
            {
                prize3.text = RewardText(type_3, arg1_3, arg2_3) + "\n×  1 ";
            }
            else
            {
                prize3.text = RewardText(type_3, arg1_3, arg2_3) + "\n×  " + arg2_3;
            }
            Item3 = (int)arg1_3;
            _CurrPrizeIcon3 = RewardIcon(type_3, arg1_3, arg2_3);
            this.prizeIcon3.mainTexture = GameAssetCache.LoadTexture(_CurrPrizeIcon3, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));

            int quality1 = ExlField_Item.GetItemQua(Item3);
            string path1 = GameAssetCache.GetQualityPath(quality1);
            PrizeQualitySpr3.mainTexture = GameAssetCache.LoadTexture(path1, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
        else
        {
            Item3 = 0;
            if (rewards.rewards != null && rewards.rewards.Count > 2 && rewards.rewards[2] != null)
            {
                int gift = rewards.rewards[2].alliance_gift;
                _CurrPrizeIcon3 = ExlField_AllianceGift.GetGiftIcon(GetgiftID(gift));
                prizeIcon3.mainTexture = GameAssetCache.LoadTexture(_CurrPrizeIcon3, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
                prize3.text = ExlField_AllianceGift.GetGiftName(GetgiftID(gift));

                int quality1 =  ExlField_Item.GetItemQua(Item3);
                string path1 = GameAssetCache.GetQualityPath(quality1);
                PrizeQualitySpr3.mainTexture = GameAssetCache.LoadTexture(path1, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
            }
        }

    }

    /// <summary>
    /// Called when a downloaded texture finishes. It compares the asset name with each current icon
    /// path, ignoring case, and reloads every slot that matches, so two slots with the same icon
    /// both refresh. Names that match no icon path, such as quality frames, change nothing.
    /// </summary>
    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        if (_CurrPrizeIcon1.ToLower() == assetName)
        {
            this.prizeIcon1.mainTexture = GameAssetCache.LoadTexture(_CurrPrizeIcon1, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
        if (_CurrPrizeIcon2.ToLower() == assetName)
        {
            this.prizeIcon2.mainTexture = GameAssetCache.LoadTexture(_CurrPrizeIcon2, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
        if (_CurrPrizeIcon3.ToLower() == assetName)
        {
            this.prizeIcon3.mainTexture = GameAssetCache.LoadTexture(_CurrPrizeIcon3, true, true, true, true, true, null, new DownLoadEndCallback(DownLoadAssetCallback));
        }
    }

    /// <summary>
    /// Blanks the points label, targets, slider, prize texts and all six textures. It does not
    /// reset Item1 to Item3 or the _CurrPrizeIcon paths.
    /// </summary>
    private void SetRewardNull()
    {
        MyPointLable.text = "0";
        TargetLabel1.text = string.Empty;
        TargetLabel2.text = string.Empty;
        TargetLabel3.text = string.Empty;
        slider.value = 0;
        prize1.text = string.Empty;
        prize2.text = string.Empty;
        prize3.text = string.Empty;
        prizeIcon1.mainTexture = null;
        prizeIcon2.mainTexture = null;
        prizeIcon3.mainTexture = null;
        PrizeQualitySpr1.mainTexture = null;
        PrizeQualitySpr2.mainTexture = null;
        PrizeQualitySpr3.mainTexture = null;
    }

    /// <summary>
    /// 根据奖励等级获取联盟奖励id
    /// </summary>
    /// <param name="type">联盟奖励的奖励等级</param>
    /// <returns></returns>
    private int GetgiftID(int type)
    {
        // Linear scan for the first alliance gift row whose QualityID equals the given level;
        // returns its GiftID, or 0 when none matches.
        for (int i = 0; i <= ExlDataMgr.AllianceGift.GetRowCount(); i++)
        {
            ExlRow dataline = ExlDataMgr.AllianceGift.GetRowByIndex(i);
            if (dataline != null && (int)dataline.GetRowField(ExlField_AllianceGift.QualityID) == type)
            {
                return (int)dataline.GetRowField(ExlField_AllianceGift.GiftID);
            }
        }
        return 0;
    }

    /// <summary>
    /// 根据type,id,num,返回DES
    /// </summary>
    /// <param name="type"></param>
    /// <param name="arg1"></param>
    /// <param name="arg2"></param>
    /// <returns></returns>
    private string RewardText(int type, long arg1, int arg2)
    {
        // Wraps the three fields in a PBReward so RewardTools can resolve the display name.
        PBReward reward = new PBReward();
        reward.type = type;
        reward.arg1 = arg1;
        reward.arg2 = arg2;
        return RewardTools.GetRewardNameLab(reward);
    }

    private string RewardIcon(int type, long arg1, int arg2)
    {
        // Same wrapping as RewardText, resolving the icon path instead.
        PBReward reward = new PBReward();
        reward.type = type;
        reward.arg1 = arg1;
        reward.arg2 = arg2;
        return RewardTools.GetRewardIconPath(reward);
    }
    #endregion

    /// <summary>
    /// Shows the message for the current state. State 1 shows the no-activity placeholder, state 2
    /// the power requirement from the power field, and 3 or 4 an empty cannot-join label. It then
    /// repositions the layout.
    /// </summary>
    public void ClickEvent()
    {
        if (state == 1)
        {
            HaveNoActivity.gameObject.SetActive(true);
            SetCanNotJoinLabel(string.Empty);
            HaveNoActivity.text = ExlDataMgr.GetText(2737);
        }
        else if (state == 2)
        {
            if (EventObjType != (int)ActivityType.allianceTotalPower && EventObjType != (int)ActivityType.kvkalliance)
            {
                SetCanNotJoinLabel(string.Format(ExlDataMgr.GetText(2738), GameCoinUtil.ToQianFenHaoString(power)));
            }
            else
            {
                SetCanNotJoinLabel(string.Format(ExlDataMgr.GetText(2739), GameCoinUtil.ToQianFenHaoString(power)));
            }
        }
        else
        {
            SetCanNotJoinLabel(string.Empty);
        }

        Eventtable.Reposition();
        Eventscrollview.RepositionLate();
    }

    /// <summary>
    /// Runs after EventInfo. For a started event with no cached ranking and state 3 or 4, it shows
    /// a 10-second loading overlay and requests the ranking. Otherwise it redraws from the cached
    /// list. A not-yet-started event only shows the placeholder.
    /// </summary>
    private void GetEvetnRank()
    {
        if (EventStarted)
        {
            // States 1 and 2 never send a request, so an empty list then reaches ShowRankList,
            // which can draw only the self row.
            if (rankList.Count == 0 && state != 2 && state != 1)
            {
                LittleLoading.Open(10F);
                // Types above ActivityType.eventKvk use the cross-server request, whose reply
                // arrives in GetEventRank; the others reply in S2CEventRank.
                if (this.EventObjType > (int)ActivityType.eventKvk)
                {
                    GameSendMsg.C2SGetCrossServerEventRank(this.eventId);
                }
                else
                    GameSendMsg.C2SEventRank(this.eventId);
            }
            else
            {
                SetRankFalse();
                this.EventRankGetHistroyBtn.SetActive(true);
                this.HaveNoActivity.gameObject.SetActive(false);
                ShowRankList();
            }
        }
        else
        {   
            SetRankFalse();
            this.EventRankGetHistroyBtn.SetActive(true);
            HaveNoActivity.gameObject.SetActive(true);
            HaveNoActivity.text = ExlDataMgr.GetText(2737);
        }


    }

    public void OnClickEventTime()
    {
        // Opens the event time window; nothing from this panel is passed to it.
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityEventTimeDetail");
    }



    /// <summary>
    /// Last same-server ranking reply, kept as received.
    /// </summary>
    private S2CEventRanking curRankInfo;

    /// <summary>
    /// 获得排行榜信息
    /// </summary>
    /// <param name="info"></param>
    private void S2CEventRank(S2CEventRanking info)
    {
        // Same-server ranking reply. It closes the loading overlay, replaces rankList and hides
        // the old rows. An empty ranking sets state 4 and shows the empty text; otherwise up to
        // three rows are drawn, with the player's index found by scanning the list.
        LittleLoading.Close();
        curRankInfo = info;
        SetRankFalse();
        this.EventRankGetHistroyBtn.SetActive(true);
        if (rankList.Count != 0)
        {
            rankList.Clear();
        }
        // AddRange copies the entries into the existing list, so rankList keeps its identity for
        // OnClickAllRank.
        rankList.AddRange(info.ranking);
        if (rankList.Count == 0)
        {
			//记录状态为排行榜列表为空状态
			state = 4;
            this.EventRankGetHistroyBtn.SetActive(true);
            HaveNoActivity.gameObject.SetActive(true);
            HaveNoActivity.text = ExlDataMgr.GetText(2747);
        }
        else
        {
            this.HaveNoActivity.gameObject.SetActive(false);
            ShowRankList();
        }
    }

    /// <summary>
    /// 收到跨服活动排行榜返回
    /// </summary>
    /// <param name="info"></param>
    private void GetEventRank(S2CEventRankingShow info)
    {
        // Cross-server ranking reply. Replies for another event id are ignored, after the loading
        // overlay has already been closed.
        LittleLoading.Close();
        // Several panels or requests can share this event, so the event id filter stops another
        // event's ranking from replacing this one.
        if (info.eventId != eventId)
        {
            return;
        }

        if (this.rankList != null && this.rankList.Count > 0)
        {
            this.rankList.Clear();
        }

        SetRankFalse();
        rankList.AddRange(info.ranking);
        MyRank = info.selfRank;
        GameDebug.Log("MyRank " + MyRank);
        GameDebug.Log("info.rankInranking " + info.rankInranking);

        // A negative self rank becomes the 999 unknown marker before ShowRankList uses it.
        if (MyRank < 0)
        {
            MyRank = 999;
        }

        if (rankList.Count == 0)
        {
			//记录状态为排行榜列表为空状态
			state = 4;
            this.EventRankGetHistroyBtn.SetActive(true);
            HaveNoActivity.gameObject.SetActive(true);
            HaveNoActivity.text = ExlDataMgr.GetText(2747);
        }
        else
        {
            this.HaveNoActivity.gameObject.SetActive(false);
            // The reply's starting rank offsets the numbers drawn in the short-list case, so a
            // slice that starts at rank 20 shows 21, 22 and so on.
            ShowRankList(MyRank, info.rankInranking);
        }
    }
    /// <summary>
    /// The first call creates exactly three hidden rank rows under RanktableOb. Later calls only
    /// hide the active ones, so the row count never changes.
    /// </summary>
    private void SetRankFalse()
    {
        if (this.RankItemList.Count == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                GameObject go = NGUITools.AddChild(RanktableOb, RankItemPrefab);
                go.SetActive(false);
                // Rows are stacked 40 units apart below the header: y = -40, -80 and -120 for i =
                // 0, 1 and 2.
                go.transform.localPosition = new Vector3(0, -i * 40f - 40f, 0);
                ActivityDetailRankItem script = go.GetComponent<ActivityDetailRankItem>();
                RankItemList.Add(script);
            }
        }
        else
        {
            for (int i = 0; i < RankItemList.Count; i++)
            {
                if (RankItemList[i] != null && RankItemList[i].gameObject.activeSelf)
                {
                    RankItemList[i].gameObject.SetActive(false);
                }
            }
        }

    }


    /// <summary>
    ///  myrank 从0 开始
    /// </summary>
    /// <param name="myrank"></param>
    /// <param name="fristinrank"></param>
    private void ShowRankList(int myrank = 999, int fristinrank = 0)
    {
        // With three or fewer entries all of them are drawn, numbered from fristinrank + 1. With
        // more, the window is chosen by the player's index: the top three when the index is below
        // 3, the last two plus a self row when the index reaches the config threshold, and
        // otherwise the two entries above the player plus the player.
        MyRank = myrank;
        if (rankList.Count <= 3)
        {
            for (int i = 0; i < rankList.Count; i++)
            {

                RankItemList[i].gameObject.SetActive(true);

                bool isme = false;
                string name = string.Empty;
                // Alliance-ranked rows show "(tag)alliance"; personal rows show "(tag)name", or
                // the bare name without a tag. isme compares alliance id, or role id for personal
                // types.
                if (EventObjType == (int)ActivityType.allianceTotalPower || EventObjType == (int)ActivityType.kvkalliance)
                {
                    if (Game.AlliancesMgr.AllianceState)
                    {
                        isme = Game.AlliancesMgr.AllianceInfo.id == rankList[i].allianceId ? true : false;
                    }
                     
                    name = "(" + rankList[i].aliance_tag + ")" + rankList[i].aliance_name; 
                }
                else
                {
                    isme = Singleton<Game>.Instance.ClientRoleInfo.role_id == rankList[i].role_id ? true : false;
                    if (string.IsNullOrEmpty(rankList[i].aliance_tag))
                    {
                        name = rankList[i].role_name;
                    }
                    else
                    {
                        name = "(" + rankList[i].aliance_tag + ")" + rankList[i].role_name;
                    }
                }
                // Cross-server types get a server suffix derived from the id: the alliance id for
                // kvkalliance, the role id otherwise.
                if (EventObjType > (int)ActivityType.eventKvk)
                {
                    if (EventObjType == (int)ActivityType.kvkalliance)
                    {
                        name = name + " " + GetFromServer(rankList[i].allianceId);
                    }
                    else
                    {
                        name = name + " " + GetFromServer(rankList[i].role_id);
                    }
                }
                // Only the first matching row sets MyRank, and only when the caller passed no
                // rank.
                if (isme && MyRank == 999)
                {
                    MyRank = i;
                }
                RankItemList[i].InitActivityDetailRankItem(name, rankList[i].value.ToString(), fristinrank + i + 1, isme);
            }

            // When the player is not found or ranks at or beyond the threshold, and a slot is
            // still free, the player's own row is added after the list with rank 999 and _myPoints
            // as the value.
            if (MyRank >= int.Parse(ExlField_GameConfig.GetArg1(191)) && rankList.Count < 3)
            {
                int selfRowIndex = rankList.Count;
                string name = string.Empty;
                if (EventObjType == (int)ActivityType.allianceTotalPower || EventObjType == (int)ActivityType.kvkalliance)
                {
                    if (Game.AlliancesMgr.AllianceState)
                    {
                        name = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Game.AlliancesMgr.AllianceInfo.name;
                    }
                    else
                    {
                        name = Singleton<Game>.Instance.ClientRoleInfo.city_name;
                    }

                }
                else
                {
                    if (Game.AlliancesMgr.AllianceState)
                    {
                        name = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Singleton<Game>.Instance.ClientRoleInfo.city_name;
                    }
                    else
                    {
                        name = Singleton<Game>.Instance.ClientRoleInfo.city_name;
                    }
                }
                if (EventObjType > (int)ActivityType.eventKvk)
                {
                    name = name + " " + GetFromServer(Singleton<Game>.Instance.ClientRoleInfo.role_id);
                }
                RankItemList[selfRowIndex].gameObject.SetActive(true);
                RankItemList[selfRowIndex].InitActivityDetailRankItem(name, _myPoints.ToString(), 999, true);
            }
        }
        else if (rankList.Count > 3)
        {
            // Longer list: MyRank is first replaced by the player's index when found. If not
            // found, it keeps the value passed in.
            List<PBRanker> temp = new List<PBRanker>();
            long roleid = Singleton<Game>.Instance.ClientRoleInfo.role_id;
            int inrank = 0;
            // For alliance-ranked types a match also requires an active alliance; the first match
            // wins.
            for (int i = 0; i < rankList.Count; i++)
            {
                if (EventObjType == (int)ActivityType.allianceTotalPower || EventObjType == (int)ActivityType.kvkalliance)
                {
                    if (rankList[i].allianceId == Game.AlliancesMgr.AllianceInfo.id && Game.AlliancesMgr.AllianceState)
                    {
                        MyRank = i;
                        break;
                    }
                }
                else
                {
                    if (rankList[i].role_id == roleid)
                    {
                        MyRank = i;
                        break;
                    }
                }
            }

            // Zero-based index below 3 means the player is in the top three, so the first three
            // entries are shown.
            if (MyRank < 3)//我在前三
            {
                for (int i = 0; i < 3; i++)
                {
                    temp.Add(rankList[i]);
                }
            }
            else
            {
                int rankCount = rankList.Count;
                if (MyRank >= int.Parse(ExlField_GameConfig.GetArg1(191)))
                {
                    // The last two entries plus a self row: with 50 entries, ranks 49 and 50 are
                    // drawn from index 48 and 49.
                    temp.Add(rankList[rankCount - 2]);
                    temp.Add(rankList[rankCount - 1]);
                    inrank = rankCount - 2;
                }
                else
                {
                    // Two entries above the player and the player. For MyRank 5, entries 3, 4 and
                    // 5 are shown as ranks 4, 5 and 6, because inrank is 3. Values from 3 upwards
                    // keep these indices in range.
                    temp.Add(rankList[MyRank - 2]);
                    temp.Add(rankList[MyRank - 1]);
                    temp.Add(rankList[MyRank]);
                    inrank = MyRank - 2;
                }
            }
            for (int i = 0; i < temp.Count; i++)
            {
                RankItemList[i].gameObject.SetActive(true);

                bool isme = false;
                string name = string.Empty;
                if (EventObjType == (int)ActivityType.allianceTotalPower || EventObjType == (int)ActivityType.kvkalliance)
                {
                    if (Game.AlliancesMgr.AllianceState)
                    {
                        isme = Game.AlliancesMgr.AllianceInfo.id == temp[i].allianceId ? true : false;
                    }
                    name = "(" + temp[i].aliance_tag + ")" + temp[i].aliance_name;
                }
                else
                {
                    isme = Singleton<Game>.Instance.ClientRoleInfo.role_id == temp[i].role_id ? true : false;
                    if (string.IsNullOrEmpty(temp[i].aliance_tag))
                    {
                        name = temp[i].role_name;
                    }
                    else
                    {
                        name = "(" + temp[i].aliance_tag + ")" + temp[i].role_name;
                    }
                }
                if (EventObjType > (int)ActivityType.eventKvk)
                {
                    if (EventObjType == (int)ActivityType.kvkalliance)
                    {
                        name = name + " " + GetFromServer(temp[i].allianceId);
                    }
                    else
                    {
                        name = name + " " + GetFromServer(temp[i].role_id);
                    }
                }
                // The displayed rank is inrank + i + 1, which turns the zero-based slice start
                // into one-based rank numbers.
                RankItemList[i].InitActivityDetailRankItem(name, temp[i].value.ToString(), inrank + i + 1, isme);
            }



            // Only the threshold case yields two entries. The third slot then shows the player's
            // own row with rank 999 and _myPoints.
            if (temp.Count == 2)
            {
                string name = string.Empty;
                if (EventObjType == (int)ActivityType.allianceTotalPower || EventObjType == (int)ActivityType.kvkalliance)
                {
                    if (Game.AlliancesMgr.AllianceState)
                    {
                        name = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Game.AlliancesMgr.AllianceInfo.name;
                    }
                    else
                    {
                        name = Singleton<Game>.Instance.ClientRoleInfo.city_name;
                    }

                }
                else
                {
                    if (Game.AlliancesMgr.AllianceState)
                    {
                        name = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Singleton<Game>.Instance.ClientRoleInfo.city_name;
                    }
                    else
                    {
                        name = Singleton<Game>.Instance.ClientRoleInfo.city_name;
                    }
                }
                if (EventObjType > (int)ActivityType.eventKvk)
                {
                    name = name + " " + GetFromServer(Singleton<Game>.Instance.ClientRoleInfo.role_id);
                }
                RankItemList[2].gameObject.SetActive(true);
                RankItemList[2].InitActivityDetailRankItem(name, _myPoints.ToString(), 999, true);
            }
        }
    }

    /// <summary>
    /// Same pooling rule as GetFreeItemList, for ranking list rows under RanktableOb.
    /// </summary>
    private ActivityRankList GetFreeRankList()
    {
        for (int i = 0; i < templist.Count; i++)
        {
            if (templist[i] != null && !templist[i].gameObject.activeSelf)
            {
                templist[i].gameObject.SetActive(true);
                return templist[i];
            }
        }
        GameObject go = NGUITools.AddChild(RanktableOb, RankListPrefab);
        ActivityRankList script = go.GetComponent<ActivityRankList>();
        templist.Add(script);
        return script;
    }


    /// <summary>
    /// 点击历史活动记录，打开数据
    /// </summary>
    public void OnClickHistroyBtn()
    {
        // Cached records mean the history window reopens with curInfo. Otherwise a request is sent
        // and EventRecord opens the window. OnEnable clears the cache but not curInfo.
        if (recordinfo.Count == 0)
        {
            LittleLoading.Open(10F);
            GameSendMsg.C2SEventrecord(EventObjType);
        }
        else
        {
            var win = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityHistroyDetail");
            (win as ActivityHistroyDetai).InitHistroyDetail(curInfo.activityType, curInfo);
        }

    }



    public void OnClickAllRank()
    {
        var win = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityAllRankDetail");
        ActivityAllRankDetail control = win as ActivityAllRankDetail;
        // Hands over the live rankList, countdown and MyRank, so the full ranking window starts
        // from this panel's data.
        control.InitActivityAllRankDetail(EventDetailTitle.text, rankList, EventObjType, eventId, CountDown, MyRank);
    }



    /// <summary>
    /// Last history reply, reused when the history button is clicked again.
    /// </summary>
    private S2CEventRecords curInfo;

    /// <summary>
    /// Appends every record to the cached list, which stops later clicks from requesting again,
    /// then opens the history window.
    /// </summary>
    private void EventRecord(S2CEventRecords info)
    {
        LittleLoading.Close();
        curInfo = info;
        foreach (S2CEventRecord item in info.record)
        {
            this.recordinfo.Add(item);
        }

        var win = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityHistroyDetail");
        (win as ActivityHistroyDetai).InitHistroyDetail(info.activityType, info);
    }

    /// <summary>
    /// 查看总礼包奖励
    /// </summary>
    public void OnClickAllPrizesBtn()
    {
        // Works only after ShowAll has set ob, and passes the rank-reward list last drawn.
        if (ob != 0)
        {

            var win = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityRewardInformation");
            (win as ActivityRewardInformation).InitEventRewardInformation(tempRankrewards);
        }
    }


    /// <summary>
    /// Tooltip pairs: the Down handler opens a tip anchored to its button at a fixed offset, and
    /// the matching Up handler closes it.
    /// </summary>
    public void OnClickEventTypeDesDown()
    {
        DesTipMgr.OnenTip(string.Empty, EventDes, EventTypeDesBtn, new Vector3(-250f, -70, 0), false);
    }

    public void OnClickEventTypeDesUp()
    {
        DesTipMgr.CloseTip();
    }

    public void OnClickEventRankDesDown()
    {
        // Shows the event description anchored to the total-rank button, and only when that button
        // is assigned.
        if (EventRankTotalDesBtn != null)
        {
            DesTipMgr.OnenTip(string.Empty, EventDes, EventRankTotalDesBtn, new Vector3(-325f, -75f, 0), false);
        }
    }

    public void OnClickEventRankDesUp()
    {
        DesTipMgr.CloseTip();
    }

    public void OnClickGetWayDesDown()
    {
        DesTipMgr.OnenTip(string.Empty, EventGetWayDes, EventGetWayDesBtn, new Vector3(-325F, -60F, 0), false);
    }

    public void OnClickGetWayUp()
    {
        DesTipMgr.CloseTip();
    }

    public void OnClickRankDesDown()
    {
        DesTipMgr.OnenTip(string.Empty, EventRankDes, EventRankDesBtn, new Vector3(-325F, -70F, 0), false);
    }

    public void OnClickRankDesUp()
    {
        DesTipMgr.CloseTip();
    }

    /// <summary>
    /// Each slot passes its item id, label text and a vertical offset: -50, 50 and 150 for slots
    /// one to three.
    /// </summary>
    public void ClickIcon1()
    {
        ClickIconDown(Item1, prize1.text, -50.0f);
    }

    public void ClickIcon2()
    {
        ClickIconDown(Item2, prize2.text, 50.0f);
    }

    public void ClickIcon3()
    {
        ClickIconDown(Item3, prize3.text, 150.0f);
    }

    /// <summary>
    /// Opens a tooltip for a prize item. Item id 0 does nothing, and a true result from
    /// CanShowGeniusAndItemBox also stops here. The item description is formatted with the owned
    /// count. When that formatting fails, the failure is logged and desc stays empty.
    /// </summary>
    private void ClickIconDown(int ItemId, string title, float height)
    {
        if (ItemId == 0)
        {
            return;
        }
        if (Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(ItemId))
        {
            return;
        }
        string desc = string.Empty;
        string detail = string.Empty;
        ExlRow line = ExlDataMgr.Item.GetRowById(ItemId);

        if (line != null)
        {
            try
            {
                // The translated description is used as a format string with the owned count as
                // argument 0; a description with other placeholders throws into the catch below.
                desc = string.Format(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
            }
            catch
            {
                GameDebug.Log("有异常了     ItemId: " + ItemId);
            }
            // detail is the same translated text unformatted; "0" counts as no description.
            detail = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Item.ItemDescription).ToString());
            if (detail == "0")
            {
                detail = string.Empty;
            }
        }

        // Without a detail, a short tip shows desc, or the slot title when desc is "0". An unknown
        // item leaves both empty and shows an empty tip.
        if (detail == string.Empty)
        {
            if (desc != "0")
            {
                DesTipMgr.OnenTip(string.Empty, desc, this.gameObject, new Vector3(0.0f, 20.0f + height, 0.0f), false);
            }
            else
            {
                DesTipMgr.OnenTip(string.Empty, title, this.gameObject, new Vector3(0.0f, 20.0f + height, 0.0f), false);
            }
        }
        else
        {
            // With a detail, a titled tip is shown higher up (123 + height) and prefers the
            // formatted text over the raw one.
            DesTipMgr.OnenTip(title, string.IsNullOrEmpty(desc) ? detail : desc, this.gameObject, new Vector3(0.0f, 123.0f + height, 0.0f), true);
        }
    }

    /// <summary>
    /// Takes the first four digits of the id, subtracts 1000 and formats the result: id 1012345678
    /// gives 1012 - 1000 = 12 and "(#12)". Ids with fewer than four characters make Substring
    /// throw.
    /// </summary>
    private static string GetFromServer(long roleid)
    {
        string roleStr = roleid.ToString().Substring(0, 4);
        int serverid = int.Parse(roleStr);
        int serverNumber = serverid - 1000;
        return "(#" + serverNumber + ")";
    }
}
