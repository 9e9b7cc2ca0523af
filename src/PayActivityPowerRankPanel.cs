/*
 * Builds the pay activity power ranking panel: milestone reward items along a progress slider, a
 * featured reward (items, a plane or a carrier with stars), and the player's own rank and power.
 * Init clears the rank range list and sizes the milestone pool from the detail table. It then
 * calls setPanelType, which sorts the table rows by reward type into milestone items, rank ranges
 * and the featured reward, and sets the countdown values in Game.PayMsg. Init then fills the
 * slider from the milestone items just placed. While the panel is enabled, the rank list event
 * refreshes the rank labels, and the click handlers open detail windows or request a reward using
 * ids saved during setup.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PayActivityPowerRankPanel : ComponentBase
{
    public UIScrollView ScrollView;
    public GameObject Table;
    public UISlider PowerTargetSlider;

    public GameObject PowerRank_Item1;

    public GameObject PowerRank_ItemObj;
    public GameObject PowerRank_ItemTable;
    public UILabel PowerRank_RewardItemTimeLab;

    public GameObject PowerRank_CVObj;
    public GameObject CvObj;
    public UILabel PowerRank_RewardCVName;
    public UILabel PowerRank_RewardCVTitle;
    public UIGrid StarGrid;
    public CVSortSpColor PowerRank_RewardCVQua;

    public GameObject PowerRank_RewardPlaneObj;

    public UITexture PowerRank_RewardPlaneIcon;
    public UISprite PowerRank_RewardPlaneQua;
    public UILabel PowerRank_RewardPlaneName;
    public UILabel PowerRank_RewardPlaneTitle;

    public GameObject PowerRank_Item2;
    public GameObject PowerRank_Item999;
    public UILabel PowerRank_MyPowerLab;
    public UILabel PowerRank_MyRankLab;

    public GameObject ScoreParent;
    public UISprite SliderWidespr;
    public UIScrollView ScoreSV;

    private int curPowerRankId = 0;
    private int curPowerRankRewardId = 0;

    private GameObject payitemListPrefab = null;

    private int maxTarget1;
    private int maxTarget2;
    private int maxTarget3;
    private int maxTarget4;
    private int maxTarget5;

    private string nameStr;
    private string desStr;

    private ExlRow tempLine;
    private int activityType = 0;

    /// <summary>
    /// Event id given to Init, passed on to the rank list window by OnClickRank.
    /// </summary>
    private int curPowerRankEventId;

    /// <summary>
    /// Rows with reward type 2, gathered by setPanelType and handed to the reward list window; Init
    /// clears it so rows from an earlier call are not kept.
    /// </summary>
    private List<ExlRow> rankRangeList = new List<ExlRow>();


    /// <summary>
    /// Pool of milestone items, filled by GetFreeItem in the order they are placed, with unused
    /// slots left null. It is allocated only while null, so the length from the first allocation
    /// stays for later calls.
    /// </summary>
    private PayActivityConsumeTatgetItem[] rewardItems;
    private int typeCount;
    /// <summary>
    /// isEnd becomes true once the event end time has passed; isClose becomes true once a positive
    /// close time has passed.
    /// </summary>
    private bool isEnd = false;
    private bool isClose = false;
    /// <summary>
    /// Carrier info id taken from the featured reward item; OnClickCVDes opens a description only
    /// when it is above zero.
    /// </summary>
    private int cvInfoId;

    void OnEnable()
    {
        Singleton<Game>.Instance.OnPromotePayPowerRankListEvt += myRankUpdate;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnPromotePayPowerRankListEvt -= myRankUpdate;
    }

    void myRankUpdate()
    {
        // The ranking list can be null here, so the rank label is only changed when it exists; a
        // selfRank of 0 or below is shown as 10000+.
        if (Game.PayMsg.PowerRankEventRankList != null)
        {
            int myRank = Game.PayMsg.PowerRankEventRankList.selfRank;
            PowerRank_MyRankLab.text = ExlDataMgr.GetText(3403) + "：" +
                (myRank > 0 ? myRank.ToString() : "10000+");
        }

        PowerRank_MyPowerLab.text = ExlDataMgr.GetText(2000636) + " " + GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.GetTotalPower());
    }

    public void Init(int promotePayId, ExlRow line, PromotePayEvent powerRank)
    {
        curPowerRankEventId = promotePayId;
        long myPower = Singleton<Game>.Instance.GetTotalPower();
        // setPanelType resets the score view clipping only while this flag is true.
        FristInit = false;

        if (rankRangeList.Count > 0)
        {
            rankRangeList.Clear();
        }

        // With an eventId of 0 nothing else happens: the sections keep their current state, and
        // only the rank range list has been cleared.
        if (powerRank.PowerRankEvent.eventId != 0)
        {
            PowerRank_Item1.gameObject.SetActive(true);
            PowerRank_Item2.gameObject.SetActive(true);
            PowerRank_Item999.gameObject.SetActive(true);
            this.gameObject.SetActive(true);

            // typeCount is the count the detail table returns for this activity id; it sizes a new
            // milestone pool and decides the slider width in setPanelType.
            typeCount = ExlField_PowerRankDetail.GetTypeCount(promotePayId);
            if (rewardItems == null)
                rewardItems = new PayActivityConsumeTatgetItem[typeCount];           

            // Without a config row the milestones and featured reward are not rebuilt, and the
            // slider below reads whatever items the pool already holds.
            if (line != null)
            {
                tempLine = line;

                this.setPanelType(promotePayId, myPower, powerRank.PowerRankEvent);
            }

            int myRank = powerRank.PowerRankEvent.selfRank;            
            PowerRank_MyRankLab.text = ExlDataMgr.GetText(3403) + "：" + 
                (myRank > 0 ? myRank.ToString() : "10000+");

            PowerRank_MyPowerLab.text = ExlDataMgr.GetText(2000636) + " " + GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.GetTotalPower());

            // The bar is split evenly per milestone, so it is not linear in power. With 4
            // milestones at 100/200/300/400 and power 250: 1/4 + 1/4 * (250-200)/(300-200) =
            // 0.375.
            // Only the filled slots are read: a goal the server does not list leaves its slot empty.
            int preValue = 0;
            int nextValue = 0;
            // The loop stops at the first empty slot; if the very first slot is empty, the slider
            // keeps its previous value.
            for(int i = 0; i<rewardItems.Length && rewardItems[i] != null; i++)
            {
                if (myPower >= rewardItems[i].TatgetPoint)
                {
                    preValue = rewardItems[i].TatgetPoint;
                    if (i + 1 < rewardItems.Length && rewardItems[i + 1] != null)
                    {
                        nextValue = rewardItems[i + 1].TatgetPoint;
                    }
                    else
                    {
                        // Power at or above the last milestone shown fills the bar and ends Init.
                        PowerTargetSlider.value = 1;
                        return;
                    }
                }
                else
                {
                    nextValue = rewardItems[i].TatgetPoint;
                    // Below the first goal preValue is still 0: with 4 slots, a first goal of 100
                    // and power 50 the value is 0 + 1/4 * 50/100 = 0.125. The slot count, not the
                    // number of filled slots, sets each segment's share.
                    PowerTargetSlider.value = i / (float)rewardItems.Length + 1f / rewardItems.Length * ((myPower - preValue) / (float)(nextValue - preValue));
                    return;
                }
            }           
        }
    }

    /// <summary>
    /// Scrolls the milestone view so the first item in state 1 sits at its share of the view: the
    /// third of 8 items gives 2/8 = 0.25. With no such item the view is scrolled to the end. Every
    /// slot is read, so all slots must be filled.
    /// </summary>
    void InitSV()
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            if (rewardItems[i].CurState == 1)
            {
                ScoreSV.SetDragAmount(i / (float)rewardItems.Length, 0f, false);
                return;
            }
        }
        ScoreSV.SetDragAmount(1f, 0f, false);
    }

    private bool FristInit = true;

    /// <summary>
    /// Rebuilds the panel from the detail rows for promotePayId and the server's event data. It
    /// hides every pooled milestone, works out isEnd and isClose, sizes the slider, then walks the
    /// rows once and handles each by its RewardType field: 1 places a milestone item, 2 is kept for
    /// the reward list window, and 3 fills the featured reward and its timers. The table and scroll
    /// view are laid out again at the end so shown and hidden sections line up.
    /// </summary>
    void setPanelType(int promotePayId, long curPower, S2CPower7DaysEvent powerRankEvent)
    {
        List<ExlRow> expRankList = ExlField_PowerRankDetail.GetEntryListsByType(promotePayId);
        int exReward1Count = 0;

        // Every pooled item is hidden first, so GetFreeItem hands them out again from the start of
        // the pool in row order.
        for (int j = 0; j < rewardItems.Length; j++)
        {
            if (rewardItems[j] != null && rewardItems[j].gameObject.activeSelf)
                rewardItems[j].gameObject.SetActive(false);
        }

        //对结束对操作
        if (powerRankEvent.endTime - Game.GetServerTimeMilliseconds() / 1000 > 0)
        {
            isEnd = false;
        }
        else
        {
            isEnd = true;
        }

        // An overTime of 0 or less means there is no close time, so the panel does not count as
        // closed.
        if (powerRankEvent.overTime <= 0)
        {
            isClose = false;
        }
        else
        {
            if (powerRankEvent.overTime - Game.GetServerTimeMilliseconds() / 1000 > 0)
            {
                isClose = false;
            }
            else
            {
                isClose = true;
            }
        }

        //根据标签的个数修改进度条的长度
        if (typeCount <= 5)
        {
            SliderWidespr.width = 604;
            ScoreSV.enabled = false;
        }
        else
        {
            SliderWidespr.width = 112 * typeCount + 55;
            ScoreSV.enabled = true;
        }

        if (FristInit)
        {
            ScoreSV.ResetClipping();
        }

        for (int i = 0; i < expRankList.Count; i++)
        {
            if (expRankList[i] == null)
                continue;

            int type = (int)expRankList[i].GetRowField(ExlField_PowerRankDetail.RewardType);

            if (type == 1)
            {
                // A row becomes a milestone only if the server's reward list has an entry with the
                // row's ID; matches beyond the pool length are dropped.
                for (int k = 0; k < powerRankEvent.rewards.Count; k++)
                {
                    if (powerRankEvent.rewards[k].rewardId == (int)expRankList[i].GetRowField(ExlField_PowerRankDetail.ID))
                    {
                        if (exReward1Count < rewardItems.Length)
                        {
                            PayActivityConsumeTatgetItem energy = GetFreeItem();
                            // Items sit 112 apart starting at x = -158, matching the per-milestone
                            // bar width: the third item goes to -158 + 224 = 66.
                            energy.gameObject.transform.localPosition = new Vector3(-158f + 112 * exReward1Count, -14, 0);
                            energy.InitPowerRank(powerRankEvent.rewards[k], curPower, expRankList[i], isClose);

                            exReward1Count++;
                        }
                    }
                }
            }
            else if (type == 2)
            {
                rankRangeList.Add(expRankList[i]);
            }
            else if (type == 3)
            {
                // Goal holds two comma-separated numbers. When they are equal that number is used,
                // otherwise the second one: "1,1" gives 1 and "1,10" gives 10. Any other number of
                // parts leaves 0, and a non-numeric part makes int.Parse throw.
                string[] strTypes = ((string)expRankList[i].GetRowField(ExlField_PowerRankDetail.Goal)).Split(',');
                int reachPowerRank = 0;
                if (strTypes.Length == 2)
                {
                    if (int.Parse(strTypes[0]) == int.Parse(strTypes[1]))
                    {
                        reachPowerRank = int.Parse(strTypes[0]);
                    }
                    else
                    {
                        reachPowerRank = int.Parse(strTypes[1]);
                    }
                }

                // These ids are what OnClickDailyGetBtn sends; with several type 3 rows the last
                // one wins.
                curPowerRankId = powerRankEvent.eventId;
                curPowerRankRewardId = (int)expRankList[i].GetRowField(ExlField_PowerRankDetail.ID);
                int rewardType = (int)expRankList[i].GetRowField(ExlField_PowerRankDetail.RewardType);
                int curRewardState = 0;
                // Looks up this row's state in the server reward list; it stays 0 if no entry
                // matches.
                for (int k = 0; k < powerRankEvent.rewards.Count; k++)
                {
                    if (powerRankEvent.rewards[k].rewardId == curPowerRankRewardId)
                    {
                        curRewardState = powerRankEvent.rewards[k].state;
                        break;
                    }
                }

                if (rewardType == 1)
                {
                    PowerRank_ItemObj.SetActive(true);
                    PowerRank_RewardPlaneObj.SetActive(false);
                    PowerRank_CVObj.SetActive(false);
                    // Old reward entries are removed before up to three new ones are added; an id
                    // of 0 or -1 marks an empty reward column.
                    NGUITools.ClearChildren(PowerRank_ItemTable.transform, false);
                    if (payitemListPrefab == null)
                    {
                        // The prefab is loaded once and kept for later calls.
                        payitemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Pay/PayActivityItemList") as GameObject;
                    }

                    int itemId_1 = (int)expRankList[i].GetRowField(ExlField_PowerRankDetail.RewardID_1);
                    if (itemId_1 != 0 && itemId_1 != -1)
                    {
                        GameObject obj = NGUITools.AddChild(PowerRank_ItemTable, payitemListPrefab);
                        if (obj != null)
                        {
                            obj.GetComponent<PayActivityItemList>().Init(itemId_1, (int)expRankList[i].GetRowField(ExlField_PowerRankDetail.RewardNUM_1));
                        }
                    }
                    int itemId_2 = (int)expRankList[i].GetRowField(ExlField_PowerRankDetail.RewardID_2);
                    if (itemId_2 != 0 && itemId_2 != -1)
                    {
                        GameObject obj = NGUITools.AddChild(PowerRank_ItemTable, payitemListPrefab);
                        if (obj != null)
                        {
                            obj.GetComponent<PayActivityItemList>().Init(itemId_2, (int)expRankList[i].GetRowField(ExlField_PowerRankDetail.RewardNUM_2));
                        }
                    }
                    int itemId_3 = (int)expRankList[i].GetRowField(ExlField_PowerRankDetail.RewardID_3);
                    if (itemId_3 != 0 && itemId_3 != -1)
                    {
                        GameObject obj = NGUITools.AddChild(PowerRank_ItemTable, payitemListPrefab);
                        if (obj != null)
                        {
                            obj.GetComponent<PayActivityItemList>().Init(itemId_3, (int)expRankList[i].GetRowField(ExlField_PowerRankDetail.RewardNUM_3));
                        }
                    }

                    PowerRank_ItemTable.GetComponent<UITable>().Reposition();

                    int closeTime = ExlField_PromotePayNew.GetOverTime(powerRankEvent.eventId);
                    int curPowerLimit = int.Parse(ExlField_GameConfig.GetArg2(167));
                    long endTime = 0;

                    // A close time of -1 from the activity table leaves the item timer and the
                    // cooldown flag as they were.
                    if (closeTime != -1)
                    {
                        endTime = powerRankEvent.endTime;
                        if (isEnd)
                        {
                            Game.PayMsg.PowerRank_RewardItemTime = 0;
                        }
                        else
                        {
                            // The remaining seconds become the countdown: endTime 5000 with a
                            // server time of 4,000,000 ms leaves 1000.
                            Game.PayMsg.PowerRank_RewardItemTime = endTime - Game.GetServerTimeMilliseconds() / 1000;
                            Game.PayMsg.IsPowerRankCD = true;
                        }
                    }
                }
                else if (rewardType == 2)
                {
                    PowerRank_RewardPlaneObj.SetActive(true);
                    PowerRank_ItemObj.SetActive(false);
                    PowerRank_CVObj.SetActive(false);

                    int apc_ID = (int)expRankList[i].GetRowField(ExlField_PowerRankDetail.RewardID_1);

                    if (apc_ID != 0 && apc_ID != -1)
                    {
                        _CurrspecialShowPlane = ExlField_Item.GetItemRes(apc_ID);
                        // The texture may still be downloading. DownLoadAssetCallback loads it
                        // again when the asset arrives, which is why the resource name is kept in
                        // a field.
                        PowerRank_RewardPlaneIcon.mainTexture = GameAssetCache.LoadTexture(_CurrspecialShowPlane, true, true, true, true, true, null, DownLoadAssetCallback);
                        PowerRank_RewardPlaneName.text = ExlField_Item.GetItemName(apc_ID, 0);
                        PowerRank_RewardPlaneQua.color = AirItemList.GetqualityLineIcon(ExlField_Item.GetItemQua(apc_ID));

                        nameStr = ExlField_Item.GetItemName(apc_ID, 0);
                        desStr = ExlField_Item.GetItemDes(apc_ID);
                    }

                    // The limit power and close time come from the event table row; without a row
                    // both stay 0.
                    ExlRow line = ExlDataMgr.PowerRankEvent.GetRowById(powerRankEvent.eventId);
                    int overTime = 0;
                    int curPowerLimit = 0;
                    if (line != null)
                    {
                        overTime = int.Parse(line.GetRowField(ExlField_PowerRankEvent.OverTime).ToString());
                        curPowerLimit = int.Parse(line.GetRowField(ExlField_PowerRankEvent.LimitPower).ToString());
                    }
                    long endTime = 0;
                    if (overTime != -1)
                    {
                        endTime = powerRankEvent.endTime;
                        // The plane timer counts down to endTime while the event runs and is 0
                        // after it ends.
                        if (powerRankEvent.endTime - Game.GetServerTimeMilliseconds() / 1000 > 0)
                        {
                            isEnd = false;
                            Game.PayMsg.PowerRank_RewardPlaneTime = endTime - Game.GetServerTimeMilliseconds() / 1000;
                            Game.PayMsg.IsPowerRankCD = true;
                        }
                        else
                        {
                            isEnd = true;
                            Game.PayMsg.PowerRank_RewardPlaneTime = 0;
                        }
                    }

                    // Once the event is closed the title is blank; otherwise text entry 2000635 is
                    // formatted with the limit power and the rank taken from Goal.
                    if (isClose)
                    {
                        PowerRank_RewardPlaneTitle.text = string.Empty;
                    }
                    else
                    {
                        PowerRank_RewardPlaneTitle.text = string.Format(ExlDataMgr.GetText(2000635), curPowerLimit, reachPowerRank);
                    }
                }
                else if (rewardType == 3)
                {
                    PowerRank_CVObj.SetActive(true);
                    PowerRank_RewardPlaneObj.SetActive(false);
                    PowerRank_ItemObj.SetActive(false);
                    int qua = 0;

                    int apc_ID = (int)expRankList[i].GetRowField(ExlField_PowerRankDetail.RewardID_1);
                    // The reward item's first argument is used as the carrier info id, which
                    // drives the model, name, stars and the description window.
                    cvInfoId = ExlField_Item.GetItemArg1(apc_ID);
                    if (cvInfoId != 0 && cvInfoId != -1)
                    {
                        _CurrSpecialShowcv = ExlField_CVData.GetBodyRes(cvInfoId);
                        setShipShowModel(_CurrSpecialShowcv);

                        PowerRank_RewardCVName.text = ExlField_CVData.GetName(cvInfoId);
                        qua = ExlField_CVData.GetQuality(cvInfoId);
                        SetStarByQualityOld(qua);

                        // Qualities 2 to 5 each set their own sprite, SetPinColor and SetDiColor
                        // colors; any other quality keeps the colors from the previous call.
                        if (qua == 2)
                        {
                            PowerRank_RewardCVQua.gameObject.GetComponent<UISprite>().color = new Color(24/255f, 141/255f, 4/255f);
                            PowerRank_RewardCVQua.SetPinColor(new Color(109/255f, 246/255f, 60/255f));
                            PowerRank_RewardCVQua.SetDiColor(new Color(99/255f, 219/255f, 52/255f));
                        }
                        if (qua == 3)
                        {
                            PowerRank_RewardCVQua.gameObject.GetComponent<UISprite>().color = new Color(16 / 255f, 97 / 255f, 173 / 255f);
                            PowerRank_RewardCVQua.SetPinColor(new Color(105 / 255f, 200 / 255f, 246 / 255f));
                            PowerRank_RewardCVQua.SetDiColor(new Color(15 / 255f, 146 / 255f, 1f));
                        }
                        if (qua == 4)
                        {
                            PowerRank_RewardCVQua.gameObject.GetComponent<UISprite>().color = new Color(137 / 255f, 31 / 255f, 130 / 255f);
                            PowerRank_RewardCVQua.SetPinColor(new Color(243/255f, 105/255f, 246/255f));
                            PowerRank_RewardCVQua.SetDiColor(new Color(255 / 255f, 68 / 255f, 250 / 255f));
                        }
                        if (qua == 5)
                        {
                            PowerRank_RewardCVQua.gameObject.GetComponent<UISprite>().color = new Color(212 / 255f, 75/255f, 0f);
                            PowerRank_RewardCVQua.SetPinColor(new Color(1f, 142/255f, 0f));
                            PowerRank_RewardCVQua.SetDiColor(new Color(214/255f, 66/255f, 0f));
                        }



                    }

                    ExlRow line = ExlDataMgr.PowerRankEvent.GetRowById(powerRankEvent.eventId);
                    int overTime = 0;
                    int curPowerLimit = 0;
                    if (line != null)
                    {
                        overTime = int.Parse(line.GetRowField(ExlField_PowerRankEvent.OverTime).ToString());
                        curPowerLimit = int.Parse(line.GetRowField(ExlField_PowerRankEvent.LimitPower).ToString());
                    }
                    long endTime = 0;
                    if (overTime != -1)
                    {
                        endTime = powerRankEvent.endTime;
                        if (powerRankEvent.endTime - Game.GetServerTimeMilliseconds() / 1000 > 0)
                        {
                            isEnd = false;
                            Game.PayMsg.PowerRank_RewardCVTime = endTime - Game.GetServerTimeMilliseconds() / 1000;
                            Game.PayMsg.IsPowerRankCD = true;
                        }
                        else
                        {
                            isEnd = true;
                            Game.PayMsg.PowerRank_RewardCVTime = 0;
                            // Unlike the plane branch, this branch also clears the cooldown flag
                            // once the event has ended.
                            Game.PayMsg.IsPowerRankCD = false;
                        }
                    }

                    if (isClose)
                    {
                        PowerRank_RewardCVTitle.text = string.Empty;
                    }
                    else
                    {
                        PowerRank_RewardCVTitle.text = string.Format(ExlDataMgr.GetText(2000635), curPowerLimit, reachPowerRank);
                    }
                }
            }
        }

        // Lays out the table again after sections were shown or hidden, then resets the scroll
        // view position.
        Table.GetComponent<UITable>().Reposition();
        this.ScrollView.GetComponent<UIScrollView>().ResetPosition();
    }

    #region 显示CV模型
    private CreateModelHelper _modelHelper;
    private GameObject ItemListPrefab;
    private GameObject _StarPrefab;
    private bool ChangParent;
    /// <summary>
    /// Creates the model helper under CvObj on first use and reuses it afterwards, asking it to
    /// show the given body resource.
    /// </summary>
    private void setShipShowModel(string strResId)
    {
        if (_modelHelper == null)
        {
            var uiModel = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper") as GameObject;
            var modelHelpGo = NGUITools.AddChild(CvObj, uiModel);
            _modelHelper = modelHelpGo.GetComponent<CreateModelHelper>();
        }
        _modelHelper.CreateOrRefresh(strResId);
    }
    /// <summary>
    /// Returns a pooled milestone item, reusing the first inactive one and turning it on. Otherwise
    /// it creates a new item under ScoreParent and stores it in the first empty slot it saw; when
    /// no slot is empty the new item is returned without being kept. The pool is allocated here
    /// from the pay table row count only if Init has not already done so.
    /// </summary>
    private PayActivityConsumeTatgetItem GetFreeItem()
    {
        if (rewardItems == null)
        {
            rewardItems = new PayActivityConsumeTatgetItem[ExlDataMgr.Pay.GetRowCount()];
        }
        int index = -1;
        for (int i = 0; i < rewardItems.Length; i++)
        {
            if (rewardItems[i] == null)
            {
                if (index < 0) index = i;
                continue;
            }
            if (!rewardItems[i].gameObject.activeSelf)
            {
                rewardItems[i].gameObject.SetActive(true);
                return rewardItems[i];
            }
        }

        if (ItemListPrefab == null)
        {
            ItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Pay/PayActivityScoreItem") as GameObject;
        }
        GameObject gobj = NGUITools.AddChild(ScoreParent, ItemListPrefab);
        PayActivityConsumeTatgetItem energyBank = gobj.GetComponent<PayActivityConsumeTatgetItem>();
        if (index >= 0)
            rewardItems[index] = energyBank;
        return energyBank;
    }

    /// <summary>
    /// Compares names without regard to case, so a finished download of the current plane resource
    /// reapplies its texture; other assets and empty names are ignored.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();

        if (_CurrspecialShowPlane.ToLower() == assetName)
        {
            PowerRank_RewardPlaneIcon.mainTexture = GameAssetCache.LoadTexture(_CurrspecialShowPlane, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }
    }

    private string _CurrSpecialShowcv = string.Empty;
    private string _CurrspecialShowPlane = string.Empty;

    /// <summary>
    /// Up to six star sprites are kept and reused between calls.
    /// </summary>
    private UISprite[] _StarGridChilds = new UISprite[6];

    /// <summary>
    /// Hides all stars, then shows one per quality level, named from star0 upward: quality 4 shows
    /// star0 to star3. The grid is then laid out again.
    /// </summary>
    public void SetStarByQualityOld(int qualityOld)
    {
        int index = 0;
        if (StarGrid == null)
        {
            return;
        }
        SetStarsActive(false);
        for (int i = 0; i < qualityOld; i++)
        {
            UISprite childObj = GetFreeStar();
            childObj.gameObject.name = "star" + index;

            index += 1;
        }
        StarGrid.Reposition();
    }
    /// <summary>
    /// Reuses the first inactive star. Otherwise it stops at the first empty slot and creates a
    /// star there from the prefab, which is loaded only once.
    /// </summary>
    private UISprite GetFreeStar()
    {
        int index = 0;
        for (int i = 0; i < _StarGridChilds.Length; i++)
        {
            index = i;
            if (_StarGridChilds[i] == null)
            {
                break;
            }
            if (!_StarGridChilds[i].gameObject.activeSelf)
            {
                _StarGridChilds[i].gameObject.SetActive(true);
                return _StarGridChilds[i];
            }
        }
        if (_StarPrefab == null)
        {
            _StarPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVBaseStarsPrefab") as GameObject;
        }
        var gobj = NGUITools.AddChild(StarGrid.gameObject, _StarPrefab);
        if (gobj == null)
        {
            return null;
        }
        var comp = gobj.GetComponent<UISprite>();
        if (index > _StarGridChilds.Length - 1)
        {
            return null;
        }
        _StarGridChilds[index] = comp;
        return _StarGridChilds[index];
    }
    private void SetStarsActive(bool active)
    {
        for (int i = 0; i < _StarGridChilds.Length; i++)
        {
            if (_StarGridChilds[i] == null)
            {
                continue;
            }
            if (_StarGridChilds[i].gameObject.activeSelf != active)
            {
                _StarGridChilds[i].gameObject.SetActive(active);
            }
        }
    }
    #endregion

    #region 点击跳转
    /// <summary>
    /// Opens the loading indicator and requests the featured reward using the event and reward ids
    /// saved by setPanelType.
    /// </summary>
    public void OnClickDailyGetBtn()
    {
        LittleLoading.Open();

        GameSendMsg.C2SGetPromoteReward(curPowerRankId, curPowerRankRewardId);
    }

    void OnClickPlaneIcon()
    {
        // desStr is compared with string.Empty, so a null description takes the second branch.
        // With an empty description the name goes in the body and the title is left empty.
        if (desStr == string.Empty)
        {
            DesTipMgr.OnenTip(string.Empty, nameStr, gameObject, new Vector3(-35, 0, 0), false, true);
        }
        else
        {
            DesTipMgr.OnenTip(nameStr, desStr, gameObject, new Vector3(-35, 0, 0), true, true);
        }
    }

    public void OnClickCVDes()
    {
        if (cvInfoId > 0)
        {
            // The window is shown for a level 1 carrier with no experience and color quality 1,
            // built from cvInfoId alone.
            net_pb.S2CAirCraftCarrier pb_cv = new net_pb.S2CAirCraftCarrier();
            pb_cv.exp = 0;
            pb_cv.infoId = cvInfoId;
            pb_cv.level = 1;
            pb_cv.colorQuality = 1;

            ComponentBase cvPanel = cvPanel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesOtherPanel", 0);
            (cvPanel as CVDesOtherPanel).Init(pb_cv, true);
        }
    }

    public void OnClickRank()
    {
        // Opens the rank window, treats it as PayActivityPowerRankDetail and passes it the event
        // id from Init; its own Init then requests the list.
        ComponentBase rankPanel = rankPanel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayActivityPowerRankPanel", -500);
        (rankPanel as PayActivityPowerRankDetail).Init(curPowerRankEventId);
    }

    public void OnClickRewardList()
    {
        // The reward window receives the type 2 rank range rows collected by setPanelType.
        ComponentBase rewardWindow = rewardWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityRewardInformation", -500);
        (rewardWindow as ActivityRewardInformation).InitPayActivityPowerRank(rankRangeList);
    }
    #endregion

    #region panel消失
    /// <summary>
    /// Hides the panel and each direct child of Table; Init turns the three item sections back on.
    /// </summary>
    public void resetPanel()
    {
        this.gameObject.SetActive(false);
        for (int i = 0; i < Table.transform.childCount; i++)
        {
            Table.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    #endregion
}
