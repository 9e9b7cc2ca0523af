/*
 * Drives a promotion panel that rewards total spending. Init takes an activity id, its config row
 * and a server snapshot, asks the server for the player's own spending rank, and calls
 * setPanelType. It then places the progress slider along the tier markers. setPanelType reads the
 * cost-rank table rows for the activity and handles each row by its type: target rows become
 * pooled tier markers laid out on a score bar, rank rows feed the help window and some become
 * table entries, and a reward row fills one of three views (item list, plane icon or cv model).
 * Countdown seconds go into Game.PayMsg, and UpdateTime writes countdowns into the three time
 * labels. Awake publishes the static Instance and subscribes to two Game events, and OnDestroy
 * unsubscribes from them.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
using System;


public class PayActivityConsume_2Panel : ComponentBase
{
    public UIScrollView Consume_2_ScrollView;
    public GameObject Consume_2_Table;
    public UILabel ClickRankLab;
    public UISlider ConsumeSlider;

    public GameObject Consume_2_Item1;

    public GameObject Consume_2_ItemObj;
    public GameObject Consume_2_ItemTable; 
    public UILabel Consume_2_RewardItemTitle;
    public UILabel Consume_2_RewardItemTimeLab;
    public UIButton Consume_2_RewardItemBtn;

    public GameObject Consume_2_CVObj;
    public GameObject CV;
    public UILabel Consume_2_RewardCVName;
    public UILabel Consume_2_RewardCVTitle;
    public UILabel Consume_2_RewardCVTimeLab;
    public UIButton Consume_2_RewardCVBtn;
    public UIGrid StarGrid;
    public CVSortSpColor Consume_2_RewardCVQua;
		
    public GameObject Consume_2_RewardPlaneObj;
    public UITexture Consume_2_RewardPlaneIcon;
    public UISprite Consume_2_RewardPlaneQua;
    public UILabel Consume_2_RewardPlaneName;
    public UILabel Consume_2_RewardPlaneTitle;
    public UILabel Consume_2_RewardPlaneTimeLab;
    public UIButton Consume_2_RewardPlaneBtn;

    public GameObject Consume_2_Item2;

    public GameObject Consume_2_Item998;
    public GameObject Consume_2_Item999;
    public UILabel Consume_2_MyConsumeLab;
    public UILabel Consume_2_MyRankLab;
    public GameObject ScoreParent;
    public UISprite SliderWidespr;
    public UIScrollView ScoreSV;

    /// <summary>
    /// Both ids come from the last Reward row handled in setPanelType, and OnClickDailyGetBtn sends
    /// them. They stay 0 until such a row has been seen.
    /// </summary>
    private int costGetPromoteId;
    private int costGetRewardId;

    /// <summary>
    /// Loaded on first use in the normal reward branch and reused after that.
    /// </summary>
    private GameObject payitemListPrefab;

    private int maxTarget1;
    private int maxTarget2;
    private int maxTarget3;
    private int maxTarget4;
    private int maxTarget5;

    /// <summary>
    /// Filled from the plane reward item in setPanelType and read by OnClickPlaneIcon for its
    /// tooltip.
    /// </summary>
    private string nameStr;
    private string desStr;

    /// <summary>
    /// Holds every rank row of the current activity. Init clears it and setPanelType refills it,
    /// and OnClickHelpBtn hands it to the help window.
    /// </summary>
    private List<ExlRow> rankRangeList = new List<ExlRow>();

    private ExlRow tempLine;
    private int activityType;

    private int curPromotePayId;

    /// <summary>
    /// Pool of tier markers. Init keeps its length equal to typeCount. GetFreeItem fills empty
    /// slots and reuses inactive ones.
    /// </summary>
    private PayActivityConsumeTatgetItem[] rewardItems;

    /// <summary>
    /// Tier count from ExlField_CostRank for the current activity. It sets the pool length and the
    /// score bar width.
    /// </summary>
    private int typeCount;
    /// <summary>
    /// Worked out in setPanelType and shared by its reward branches and by the final time-label
    /// step.
    /// </summary>
    private bool isEnd;

    /// <summary>
    /// Info id of the cv reward; OnClickCVDes opens its preview only when this is greater than 0.
    /// </summary>
    private int cvInfoId = 0;

    private static PayActivityConsume_2Panel _instance;
    public static PayActivityConsume_2Panel Instance { get { return _instance; } }

    private CreateModelHelper _modelHelper;
    /// <summary>
    /// These resource names are remembered so DownLoadAssetCallback can match a finished download
    /// to the icon that asked for it.
    /// </summary>
    private string _CurrSpecialShowcv = string.Empty;
    private string _CurrspecialShowPlane = string.Empty;

    #region Monobehaviour
    GameObject ItemListPrefab;
    private GameObject _StarPrefab;
    private bool ChangParent;
    /// <summary>
    /// Fixed six-slot pool of star sprites used by GetFreeStar and SetStarsActive.
    /// </summary>
    private UISprite[] _StarGridChilds = new UISprite[6];
    bool FristInit = true;
    /// <summary>
    /// Sets the singleton and subscribes to the Game events. Each += here must keep a matching -=
    /// in OnDestroy, or the Game singleton would keep calling handlers on a destroyed panel.
    /// </summary>
    void Awake()
    {
        _instance = this;

        Singleton<Game>.Instance.OnPromotePayEvt += promotePayUpdate;
        Singleton<Game>.Instance.OnPromotePaySelfCostRankEvt += myRankUpdate;
    }
    void OnDestroy()
    {
        Singleton<Game>.Instance.OnPromotePayEvt -= promotePayUpdate;
        Singleton<Game>.Instance.OnPromotePaySelfCostRankEvt -= myRankUpdate;
    }

    // Use this for initialization
    void Start()
    {
        // The [u] and [/u] tags are NGUI markup that underline the label text.
        ClickRankLab.text = "[u]" + ExlDataMgr.GetText(3400) + "[/u]";
    }
    #endregion

    private void promotePayUpdate(S2CPromotePay promotePay)
    {
    }

    /// <summary>
    /// Handler for the self-rank event subscribed in Awake. It writes the looked-up text, a
    /// full-width colon and the rank number.
    /// </summary>
    private void myRankUpdate(int myRank)
    {
        Consume_2_MyRankLab.text = ExlDataMgr.GetText(3403) + "：" + myRank;
    }
    /// <summary>
    /// Rebuilds the panel for one activity. The early returns (event type 2, no PromotePay, or
    /// promotePayId 0) still send the rank request and clear rankRangeList, but leave the rest of
    /// the panel as it was.
    /// </summary>
    public void Init(int promotePayId, ExlRow line, PromotePayEvent tempPay)
    {
        curPromotePayId = promotePayId;

        // Sent before any of the checks below, so the rank label is requested even when Init
        // returns early.
        GameSendMsg.C2SPayActivitySelfCostRank(promotePayId);

        FristInit = false;
        // Cleared here because setPanelType adds rank rows again; without this, rows from an
        // earlier call would pile up.
        if (rankRangeList.Count > 0)
        {
            rankRangeList.Clear();
        }

        if (tempPay.EvetnType == 2)
        {
            return;
        }

        if (tempPay.PromotePay == null)
        {
            return;
        }

        if (tempPay.PromotePay.promotePayId != 0)
        {

            Consume_2_Item1.gameObject.SetActive(true);
            Consume_2_Item2.gameObject.SetActive(true);
            Consume_2_Item998.gameObject.SetActive(true);
            Consume_2_Item999.gameObject.SetActive(true);
            gameObject.SetActive(true);
            // The four sections are switched on first, so each call shows them again even after
            // resetPanel has hidden the panel.
            typeCount = ExlField_CostRank.GetTypeCount(promotePayId);
            // The array follows the tier count of the current activity. Existing items are kept
            // and any beyond the new length are destroyed.
            if (rewardItems == null)
            {
                rewardItems = new PayActivityConsumeTatgetItem[typeCount];
            }
            else if (rewardItems.Length != typeCount)
            {
                for (int i = typeCount; i < rewardItems.Length; i++)
                {
                    if (rewardItems[i] != null)
                    {
                        Destroy(rewardItems[i].gameObject);
                    }
                }
                Array.Resize(ref rewardItems, typeCount);
            }

            // With a null line, setPanelType is skipped. Tier items from the previous call then
            // keep their state, and the slider below is still worked out from them.
            if (line != null)
            {
                tempLine = line;

                activityType = ExlField_PromotePayNew.GetPromoteId(promotePayId);
                setPanelType(promotePayId, activityType, tempPay.PromotePay);
            }

            Consume_2_MyConsumeLab.text = ExlDataMgr.GetText(2000412) + GameCoinUtil.ToQianFenHaoString(tempPay.PromotePay.condValue);

            // min starts at 0, so the first slider segment runs from zero spending up to the first
            // target.
            int min = 0;
            int max = 0;
            // Walks the shown tiers in array order, so it assumes they are sorted by ascending
            // TatgetPoint. Empty and hidden slots are skipped.
            List<PayActivityConsumeTatgetItem> shownItems = new List<PayActivityConsumeTatgetItem>();
            for (int i = 0; i < rewardItems.Length; i++)
            {
                if (rewardItems[i] != null && rewardItems[i].gameObject.activeSelf)
                {
                    shownItems.Add(rewardItems[i]);
                }
            }
            // Each shown tier gets an equal share of the slider whatever the point gaps are. If
            // there are no shown tiers, the slider is left unchanged, and if every target is
            // reached it is set to 1.
            for (int i = 0; i < shownItems.Count; i++)
            {
                if (tempPay.PromotePay.condValue >= shownItems[i].TatgetPoint)
                {
                    min = shownItems[i].TatgetPoint;
                    if (i + 1 < shownItems.Count)
                    {
                        max = shownItems[i + 1].TatgetPoint;
                    }
                    else
                    {
                        ConsumeSlider.value = 1;
                        return;
                    }
                }
                else
                {
                    max = shownItems[i].TatgetPoint;

                    // For example, with targets 100, 300 and 600 and condValue 400, tiers 0 and 1
                    // are reached (min 300), and tier 2 gives max 600, so the value is 2/3 + 1/3 ×
                    // (100/300) ≈ 0.78. With condValue 50 it is 0 + 1/3 × (50/100) ≈ 0.17.
                    ConsumeSlider.value = (float)i / shownItems.Count + (1.0f / shownItems.Count) * (((float)(tempPay.PromotePay.condValue - min)) / (max - min));

                    return;
                }
            }
        }
    }

    /// <summary>
    /// Scrolls the score strip to the first tier whose state is canget, using the fraction
    /// i/Length; with no such tier it scrolls to the end. Every slot of rewardItems must be filled,
    /// since each one is dereferenced.
    /// </summary>
    private void InitSV()
    {
        for (int i = 0; i < rewardItems.Length; i++)
        {
            if (rewardItems[i].CurState == (int)PayActivityConsumeTatgetItem.EPayActivityState.canget)
            {
                ScoreSV.SetDragAmount((float)i / rewardItems.Length, 0, false);
                return;
            }
        }

        ScoreSV.SetDragAmount(1, 0, false);
    }
    /// <summary>
    /// Only the TotalCost activity type builds content. For any other type, only the table
    /// reposition and scroll reset at the end run.
    /// </summary>
    private void setPanelType(int promotePayId, int activityType, S2CPromotePay promotePay)
    {
        if (activityType == (int)PromoteType.TotalCost)
        {
            List<ExlRow> promotePayIdList = ExlField_CostRank.GetEntryListsByType(promotePayId);
            int j = 0;
            // j counts placed tier markers and sets their x position. k numbers the rank entries
            // from 3, giving the names Item003, Item004 and so on.
            int k = 3;
            // Every tier marker is hidden first, so GetFreeItem hands them back in array order as
            // the rows below are placed.
            for (int i = 0; i < rewardItems.Length; i++)
            {
                if (rewardItems[i] != null && rewardItems[i].gameObject.activeSelf)
                {
                    rewardItems[i].gameObject.SetActive(false);
                }
            }

            // An overTime of zero or less is treated as having no end.
            if (promotePay.overTime <= 0)
            {
                isEnd = false;
            }
            else
            {
                // GetServerTimeMilliseconds is divided by 1000 here and everywhere below, so it is
                // compared as milliseconds against overTime in seconds.
                if (promotePay.overTime - (Game.GetServerTimeMilliseconds() / 1000) > 0)
                {
                    isEnd = false;
                }
                else
                {
                    isEnd = true;
                }
            }
            #region 
            for (int i = 0; i < promotePayIdList.Count; i++)
            {
                if (promotePayIdList[i] == null)
                {
                    continue;
                }
                int type = (int)promotePayIdList[i].GetRowField(ExlField_CostRank.Type);
                if (type == (int)PayActivityConsumeTatgetItem.ETargetType.Target)
                {
                    // A Target row only gets a marker if promotePay.rewards holds an entry with
                    // the same id. Rows without one are skipped, and rows past the pool length are
                    // dropped by the j check.
                    for (int r = 0; r < promotePay.rewards.Count; r++)
                    {
                        if (promotePay.rewards[r].rewardId != (int)promotePayIdList[i].GetRowField(ExlField_CostRank.ID))
                        {
                            continue;
                        }
                        if (j < rewardItems.Length)
                        {
                            PayActivityConsumeTatgetItem triggerActivityConsumeTatgetItem = GetFreeItem();
                            // Markers are spaced 112 units apart from x = -158, so j = 0 gives
                            // -158, j = 1 gives -46 and j = 5 gives 402.
                            triggerActivityConsumeTatgetItem.gameObject.transform.localPosition = new Vector3(-158 + 112 * j, -14, 0);

                            triggerActivityConsumeTatgetItem.Init(promotePay.rewards[r], promotePay, promotePayIdList[i], isEnd);
                            j++;
                        }
                        // Up to five tiers fit a fixed 604-wide bar with scrolling off. Above that
                        // the width grows with the count, for example 8 tiers give 112 × 8 + 55 =
                        // 951, and scrolling is on. This runs again for each matched reward with
                        // the same result.
                        if (typeCount <= 5)
                        {
                            SliderWidespr.width = 604;
                            ScoreSV.enabled = false;
                        }
                        else
                        {
                            SliderWidespr.width = 112 * typeCount + 55; //自适应宽
                            ScoreSV.enabled = true;
                        }

                        if (FristInit == true)
                        {
                            ScoreSV.ResetClipping(); //滚动条回零
                        }
                    }
                }
                else if (type == (int)PayActivityConsumeTatgetItem.ETargetType.PaiMing)
                {
                    // Every rank row goes into rankRangeList, but only rows whose Goal has two
                    // comma-separated parts, with a second part of at most 3, get a table entry.
                    // For example "1,3" is shown, while "4,10" and a single value are not. A
                    // non-numeric second part makes int.Parse throw.
                    rankRangeList.Add(promotePayIdList[i]);
                    string targetStr = promotePayIdList[i].GetRowField(ExlField_CostRank.Goal).ToString();
                    string[] targetString = targetStr.Split(',');
                    if (targetString.Length == 2 && !string.IsNullOrEmpty(targetString[1]) && int.Parse(targetString[1]) <= 3)
                    {
                        PayActivityPanelEntry item = PayActivityPanel.Instance.GetFreeItem(Consume_2_Table);

                        item.gameObject.name = "Item" + string.Format("{0:d3}", k);
                        item.InitConsume_2(activityType, promotePayIdList[i], promotePay);
                        k++;
                    }

                }
                else if (type == (int)PayActivityConsumeTatgetItem.ETargetType.Reward)
                {
                    // If an activity has several Reward rows, the last one decides the ids sent by
                    // OnClickDailyGetBtn and the view that stays visible.
                    costGetPromoteId = promotePay.promotePayId;
                    costGetRewardId = (int)promotePayIdList[i].GetRowField(ExlField_CostRank.ID);
                    int rewardType = (int)promotePayIdList[i].GetRowField(ExlField_CostRank.RewardType);
                    int rewardState = 0;
                    for (int r = 0; r < promotePay.rewards.Count; r++)
                    {
                        if (promotePay.rewards[r].rewardId == costGetRewardId)
                        {
                            rewardState = promotePay.rewards[r].state;
                            break;
                        }
                    }
                    if (rewardType == (int)PayActivityConsumeTatgetItem.ERewardType.normal)
                    {
                        Consume_2_RewardItemBtn.gameObject.SetActive(true);
                        Consume_2_ItemObj.SetActive(true);
                        Consume_2_RewardPlaneObj.SetActive(false);
                        Consume_2_CVObj.SetActive(false);

                        // Old reward entries are removed first, so calling Init again does not
                        // stack a second set under the table.
                        NGUITools.ClearChildren(Consume_2_ItemTable.transform);
                        if (payitemListPrefab == null)
                        {
                            payitemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Pay/PayActivityItemList") as GameObject;
                        }
                        int RewardID_1 = (int)promotePayIdList[i].GetRowField(ExlField_CostRank.RewardID_1);
                        // Both 0 and -1 mark an empty reward slot, and the same check is used for
                        // the second and third slots.
                        if (RewardID_1 != 0 && RewardID_1 != -1)
                        {
                            GameObject firstRewardItem = NGUITools.AddChild(Consume_2_ItemTable, payitemListPrefab);
                            if (firstRewardItem != null)
                            {
                                firstRewardItem.GetComponent<PayActivityItemList>().Init(RewardID_1, (int)promotePayIdList[i].GetRowField(ExlField_CostRank.RewardNUM_1));
                            }
                        }

                        int RewardID_2 = (int)promotePayIdList[i].GetRowField(ExlField_CostRank.RewardID_2);
                        if (RewardID_2 != 0 && RewardID_2 != -1)
                        {
                            GameObject secondRewardItem = NGUITools.AddChild(Consume_2_ItemTable, payitemListPrefab);
                            if (secondRewardItem != null)
                            {
                                secondRewardItem.GetComponent<PayActivityItemList>().Init(RewardID_2, (int)promotePayIdList[i].GetRowField(ExlField_CostRank.RewardNUM_2));
                            }
                        }

                        int RewardID_3 = (int)promotePayIdList[i].GetRowField(ExlField_CostRank.RewardID_3);
                        if (RewardID_3 != 0 && RewardID_3 != -1)
                        {
                            GameObject thirdRewardItem = NGUITools.AddChild(Consume_2_ItemTable, payitemListPrefab);
                            if (thirdRewardItem != null)
                            {
                                thirdRewardItem.GetComponent<PayActivityItemList>().Init(RewardID_3, (int)promotePayIdList[i].GetRowField(ExlField_CostRank.RewardNUM_3));
                            }
                        }
                        Consume_2_ItemTable.GetComponent<UITable>().Reposition();

                        // overTime counts days and is added to the begin date in seconds, so 7
                        // days adds 604800. An overTime of -1 skips the countdown and leaves the
                        // title text unchanged.
                        int overTime = ExlField_PromotePayNew.GetOverTime(promotePay.promotePayId);
                        // This branch takes the cost from the game config, whereas the plane and
                        // cv branches read LimitCost from the PromotePayNew row.
                        int LimitCost = int.Parse(ExlField_GameConfig.GetArg2((int)GameConfigID.Pay_ShellCostForPromoteRankRewardCost));
                        long overTimeSecond = 0;
                        if (overTime != -1)
                        {
                            overTimeSecond = long.Parse(PayAcvitityList.endDateSeconds(promotePay.beginDate)) + (overTime * 24 * 60 * 60);

                            if (isEnd)
                            {
                                Game.PayMsg.Consume_2_RewardItemTime = 0;
                                Consume_2_RewardItemTitle.text = string.Empty;
                                Game.PayMsg.IsConsume_2CD = false;
                            }
                            else
                            {
                                // Remaining seconds until the computed end, kept on Game.PayMsg
                                // together with the flag that a countdown is running.
                                Game.PayMsg.Consume_2_RewardItemTime = overTimeSecond - Game.GetServerTimeMilliseconds() / 1000;
                                Game.PayMsg.IsConsume_2CD = true;

                                string[] targetString = promotePayIdList[i].GetRowField(ExlField_CostRank.Goal).ToString().Split(',');
                                // The title uses the last comma-separated part of Goal, so "1,3"
                                // gives "3", and the cost formatted with thousands separators.
                                Consume_2_RewardItemTitle.text = string.Format(ExlDataMgr.GetText(2000411), targetString[targetString.Length - 1], GameCoinUtil.ToQianFenHaoString(LimitCost));
                            }
                        }
                    }
                    else if (rewardType == (int)PayActivityConsumeTatgetItem.ERewardType.plane)
                    {
                        Consume_2_RewardPlaneBtn.gameObject.SetActive(false);
                        Consume_2_RewardPlaneObj.SetActive(true);
                        Consume_2_ItemObj.SetActive(false);
                        Consume_2_CVObj.SetActive(false);

                        int RewardID_1 = (int)promotePayIdList[i].GetRowField(ExlField_CostRank.RewardID_1);
                        if (RewardID_1 != 0 && RewardID_1 != -1)
                        {
                            _CurrspecialShowPlane = ExlField_Item.GetItemRes(RewardID_1);
                            // LoadTexture gets DownLoadAssetCallback, so a texture that has to be
                            // downloaded is applied once its download reports back.
                            Consume_2_RewardPlaneIcon.mainTexture = GameAssetCache.LoadTexture(_CurrspecialShowPlane, true, true, true, true, true, null, DownLoadAssetCallback);
                            Consume_2_RewardPlaneName.text = ExlField_Item.GetItemName(RewardID_1);
                            Consume_2_RewardPlaneQua.color = AirItemList.GetqualityLineIcon(ExlField_Item.GetItemQua(RewardID_1));
                            nameStr = ExlField_Item.GetItemName(RewardID_1);
                            desStr = ExlField_Item.GetItemDes(RewardID_1);
                        }

                        int overTime = 0;
                        int LimitCost = 0;
                        // If the activity row is missing, overTime and LimitCost stay 0. Since 0
                        // is not -1, the countdown then ends at the begin date itself.
                        ExlRow exlrow = ExlDataMgr.PromotePayNew.GetRowById(promotePay.promotePayId);
                        if (exlrow != null)
                        {
                            overTime = int.Parse(exlrow.GetRowField(ExlField_PromotePayNew.OverTime).ToString());
                            LimitCost = int.Parse(exlrow.GetRowField(ExlField_PromotePayNew.LimitCost).ToString());
                        }
                        long overTimeSecond = 0;
                        if (overTime != -1)
                        {
                            overTimeSecond = long.Parse(PayAcvitityList.endDateSeconds(promotePay.beginDate)) + (overTime * 24 * 60 * 60);
                            // isEnd is worked out again here with the same rule as at the top, and
                            // this branch also sets the plane countdown.
                            if (promotePay.overTime <= 0)
                            {
                                isEnd = false;
                                Game.PayMsg.Consume_2_RewardPlaneTime = overTimeSecond - Game.GetServerTimeMilliseconds() / 1000;
                                Game.PayMsg.IsConsume_2CD = true;
                            }
                            else
                            {
                                if (promotePay.overTime - (Game.GetServerTimeMilliseconds() / 1000) > 0)
                                {
                                    isEnd = false;
                                    Game.PayMsg.Consume_2_RewardPlaneTime = overTimeSecond - Game.GetServerTimeMilliseconds() / 1000;
                                    Game.PayMsg.IsConsume_2CD = true;
                                }
                                else
                                {
                                    isEnd = true;
                                    Game.PayMsg.Consume_2_RewardPlaneTime = 0;

                                    // For an ended activity the label shows the prefix with a zero
                                    // duration. The end-of-method step replaces this label when
                                    // isEnd is true.
                                    Consume_2_RewardPlaneTimeLab.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)Game.PayMsg.Consume_2_RewardPlaneTime);
                                    Game.PayMsg.IsConsume_2CD = false;
                                }
                            }
                        }

                        if (isEnd)
                        {
                            Consume_2_RewardPlaneTitle.text = string.Empty;
                        }
                        else
                        {
                            string[] targetString = promotePayIdList[i].GetRowField(ExlField_CostRank.Goal).ToString().Split(',');
                            Consume_2_RewardPlaneTitle.text = string.Format(ExlDataMgr.GetText(2000411), targetString[targetString.Length - 1], GameCoinUtil.ToQianFenHaoString(LimitCost));
                        }
                    }
                    else if (rewardType == (int)PayActivityConsumeTatgetItem.ERewardType.cv)
                    {
                        Consume_2_RewardCVBtn.gameObject.SetActive(false);
                        Consume_2_CVObj.SetActive(true);
                        Consume_2_RewardPlaneObj.SetActive(false);
                        Consume_2_ItemObj.SetActive(false);

                        int Qua = 0;
                        int RewardID_1 = (int)promotePayIdList[i].GetRowField(ExlField_CostRank.RewardID_1);
                        // The cv info id comes from the reward item's first argument, not from the
                        // item id itself.
                        cvInfoId = ExlField_Item.GetItemArg1(RewardID_1);
                        if (cvInfoId != 0 && cvInfoId != -1)
                        {
                            _CurrSpecialShowcv = ExlField_CVData.GetBodyRes(cvInfoId);
                            setShipShowModel(_CurrSpecialShowcv);
                            Consume_2_RewardCVName.text = ExlField_CVData.GetName(cvInfoId);

                            Qua = ExlField_CVData.GetQuality(cvInfoId);
                            // One star is shown per quality step, using the six-slot star pool.
                            SetStarByQualityOld(Qua);
                            // Qualities 2 to 5 each set the base, pin and di colours. Any other
                            // quality keeps whatever colours were set before.
                            if(Qua == (int)Quality.Quality2)
                            {
                                Consume_2_RewardCVQua.gameObject.GetComponent<UISprite>().color = new Color(0.09411765f, 0.5529412f, 0.01568628f);
                                Consume_2_RewardCVQua.SetPinColor(new Color(0.427451f, 0.9647059f, 0.2352941f));
                                Consume_2_RewardCVQua.SetDiColor(new Color(0.3882353f, 0.8588235f, 0.2039216f));
                            }
                            if (Qua == (int)Quality.Quality3)
                            {
                                Consume_2_RewardCVQua.gameObject.GetComponent<UISprite>().color = new Color(0.0627451f, 0.3803922f, 0.6784314f);
                                Consume_2_RewardCVQua.SetPinColor(new Color(0.4117647f, 0.7843137f, 0.9647059f));
                                Consume_2_RewardCVQua.SetDiColor(new Color(0.05882353f, 0.572549f, 1f));
                            }
                            if (Qua == (int)Quality.Quality4)
                            {
                                Consume_2_RewardCVQua.gameObject.GetComponent<UISprite>().color = new Color(0.5372549f, 0.1215686f, 0.5098039f);
                                Consume_2_RewardCVQua.SetPinColor(new Color(0.9529412f, 0.4117647f, 0.9647059f));
                                Consume_2_RewardCVQua.SetDiColor(new Color(1f, 0.2666667f, 0.9803922f));
                            }
                            if (Qua == (int)Quality.Quality5)
                            {
                                Consume_2_RewardCVQua.gameObject.GetComponent<UISprite>().color = new Color(0.8313726f, 0.2941177f, 0f);
                                Consume_2_RewardCVQua.SetPinColor(new Color(1f, 0.5568628f, 0f));
                                Consume_2_RewardCVQua.SetDiColor(new Color(0.8392157f, 0.2588235f, 0f));
                            }
                        }

                        int overTime = 0;
                        int LimitCost = 0;
                        ExlRow exlrow = ExlDataMgr.PromotePayNew.GetRowById(promotePay.promotePayId);
                        if (exlrow != null)
                        {
                            overTime = int.Parse(exlrow.GetRowField(ExlField_PromotePayNew.OverTime).ToString());
                            LimitCost = int.Parse(exlrow.GetRowField(ExlField_PromotePayNew.LimitCost).ToString());
                        }
                        long overTimeSecond = 0;
                        if (overTime != -1)
                        {
                            overTimeSecond = long.Parse(PayAcvitityList.endDateSeconds(promotePay.beginDate)) + (overTime * 24 * 60 * 60);
                            // Same end-time rule as the plane branch, but the remaining seconds go
                            // into the cv countdown field.
                            if (promotePay.overTime <= 0)
                            {
                                isEnd = false;
                                Game.PayMsg.Consume_2_RewardCVTime = overTimeSecond - Game.GetServerTimeMilliseconds() / 1000;
                                Game.PayMsg.IsConsume_2CD = true;
                            }
                            else
                            {
                                if (promotePay.overTime - (Game.GetServerTimeMilliseconds() / 1000) > 0)
                                {
                                    isEnd = false;
                                    Game.PayMsg.Consume_2_RewardCVTime = overTimeSecond - Game.GetServerTimeMilliseconds() / 1000;
                                    Game.PayMsg.IsConsume_2CD = true;
                                }
                                else
                                {
                                    isEnd = true;
                                    Game.PayMsg.Consume_2_RewardCVTime = 0;
                                    Consume_2_RewardCVTimeLab.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)Game.PayMsg.Consume_2_RewardCVTime);
                                    Game.PayMsg.IsConsume_2CD = false;
                                }
                            }
                        }

                        if (isEnd)
                        {
                            Consume_2_RewardCVTitle.text = string.Empty;
                        }
                        else
                        {
                            string[] targetString = promotePayIdList[i].GetRowField(ExlField_CostRank.Goal).ToString().Split(',');
                            Consume_2_RewardCVTitle.text = string.Format(ExlDataMgr.GetText(2000411), targetString[targetString.Length - 1], GameCoinUtil.ToQianFenHaoString(LimitCost));
                        }
                    }
                }
            }
            #endregion
            // When the activity has ended, all three time labels get the same text. This replaces
            // any label written in the branches above.
            if (isEnd)
            {
                Consume_2_RewardItemTimeLab.text = ExlDataMgr.GetText(2000422);
                Consume_2_RewardCVTimeLab.text = ExlDataMgr.GetText(2000422);
                Consume_2_RewardPlaneTimeLab.text = ExlDataMgr.GetText(2000422);
            }
        }
        // Runs for every activity type so the table and scroll view match the entries added or
        // hidden above.
        Consume_2_Table.GetComponent<UITable>().Reposition();
        Consume_2_ScrollView.GetComponent<UIScrollView>().ResetPosition();
    }
    /// <summary>
    /// The model helper is created once under CV and reused, and each call asks it to build or
    /// refresh the model for the given resource.
    /// </summary>
    private void setShipShowModel(string strResId)
    {
        if (_modelHelper == null)
        {
            GameObject loadRes = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper", false) as GameObject;
            GameObject go = NGUITools.AddChild(CV, loadRes);
            _modelHelper = go.GetComponent<CreateModelHelper>();
        }

        _modelHelper.CreateOrRefresh(strResId);
    }

    /// <summary>
    /// Returns the first inactive pooled marker and switches it on. Otherwise it creates a new one
    /// and stores it in the first empty slot. If no slot is empty, the new marker is returned but
    /// not kept in the pool.
    /// </summary>
    private PayActivityConsumeTatgetItem GetFreeItem()
    {
        if (rewardItems == null)
        {
            // This fallback size is used only when Init has not already created the array.
            rewardItems = new PayActivityConsumeTatgetItem[ExlDataMgr.Pay.GetRowCount()];
        }
        int index = -1;
        for (int i = 0; i < rewardItems.Length; i++)
        {
            if (rewardItems[i] == null)
            {
                if (index < 0)
                {
                    index = i;
                }
            }
            else
            {
                if (!rewardItems[i].gameObject.activeSelf)
                {
                    rewardItems[i].gameObject.SetActive(true);
                    return rewardItems[i];
                }
            }
        }

        if (ItemListPrefab == null)
        {
            ItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Pay/PayActivityScoreItem") as GameObject;
        }
        GameObject navItemObject = NGUITools.AddChild(ScoreParent, ItemListPrefab);
        PayActivityConsumeTatgetItem item = navItemObject.GetComponent<PayActivityConsumeTatgetItem>();

        if (index >= 0)
        {
            rewardItems[index] = item;
        }

        return item;
    }
    /// <summary>
    /// Compares names case-insensitively and reacts only to the plane icon's resource, reloading it
    /// with the same arguments as in setPanelType.
    /// </summary>
    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        if (_CurrspecialShowPlane.ToLower() == assetName)
        {
            Consume_2_RewardPlaneIcon.mainTexture = GameAssetCache.LoadTexture(_CurrspecialShowPlane, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }

    }
 
    /// <summary>
    /// A value of zero or less leaves its label untouched, so the ended text set in setPanelType
    /// stays. Seconds are cut down to whole numbers before formatting.
    /// </summary>
    public void UpdateTime(float consume_2_RewardItemTime = 0, float consume_2_RewardCVTime = 0, float consume_2_RewardPlaneTime = 0)
    {
        if (consume_2_RewardItemTime > 0)
        {
            Consume_2_RewardItemTimeLab.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)consume_2_RewardItemTime);
        }
        if (consume_2_RewardCVTime > 0)
        {
            Consume_2_RewardCVTimeLab.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)consume_2_RewardCVTime);
        }
        if (consume_2_RewardPlaneTime > 0)
        {
            Consume_2_RewardPlaneTimeLab.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)consume_2_RewardPlaneTime);
        }
    }
    /// <summary>
    /// Hides every pooled star, then switches on qualityOld of them, named star0, star1 and so on
    /// in the order they are handed out, and lets the grid lay them out again.
    /// </summary>
    public void SetStarByQualityOld(int qualityOld)
    {
        int index = 0;
        if (StarGrid == null)
        {
            return;
        }

        SetStarsActive(false);

        for (int i = 0; i < qualityOld; ++i)
        {
            UISprite item = GetFreeStar();
            item.gameObject.name = "star" + index;
            index++;
        }

        StarGrid.Reposition();
    }
    /// <summary>
    /// Returns the first inactive star and switches it on. If it reaches an empty slot first, it
    /// creates a star under StarGrid and stores it there.
    /// </summary>
    UISprite GetFreeStar()
    {
        int index = 0;
        for (int i = 0; i < _StarGridChilds.Length; i++)
        {
            index = i;
            if (_StarGridChilds[i] == null)
            {
                break;
            }
            else
            {
                if (!_StarGridChilds[i].gameObject.activeSelf)
                {
                    _StarGridChilds[i].gameObject.SetActive(true);
                    return _StarGridChilds[i];
                }
            }
        }

        if (_StarPrefab == null)
        {
            _StarPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVBaseStarsPrefab") as GameObject;
        }
        GameObject navItemObject = NGUITools.AddChild(StarGrid.gameObject, _StarPrefab);
        if (navItemObject == null)
        {
            return null;
        }

        UISprite item = navItemObject.GetComponent<UISprite>();
        if (index > _StarGridChilds.Length - 1)
        {
            return null;
        }

        _StarGridChilds[index] = item;
        return _StarGridChilds[index];
    }
    /// <summary>
    /// Only stars whose state differs from active are toggled, and empty slots are skipped.
    /// </summary>
    void SetStarsActive(bool active)
    {
        for (int i = 0; i < _StarGridChilds.Length; i++)
        {
            if (_StarGridChilds[i] != null && _StarGridChilds[i].gameObject.activeSelf != active)
            {
                _StarGridChilds[i].gameObject.SetActive(active);
            }
        }
    }
    /// <summary>
    /// The help window gets all rank rows of the last Init, including rows that have no table
    /// entry.
    /// </summary>
    public void OnClickHelpBtn()
    {
        ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Activity/ActivityRewardInformation", -450);
        ActivityRewardInformation panel = (ActivityRewardInformation)componentBase;
        panel.InitPayactivityCostRank(rankRangeList);
    }

    /// <summary>
    /// A StroeonState of 0 means the store is still locked. In that case the CVBase building level
    /// is compared with the configured minimum: the unlock request is sent if it is high enough,
    /// otherwise a message carrying that level is pushed. Any other state opens the store.
    /// </summary>
    public void OnClickGoToStore()
    {
        if (Singleton<Game>.Instance.RoleData[RoleDataIndex.StroeonState] == 0)
        {
            int level = int.Parse(ExlField_GameConfig.GetArg3((int)GameConfigID.IAP_StoreOpenBaseCond));
            if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= level)
            {
                //判断基地等级条件
                GameSendMsg.C2SUnlockStroeBuild();
            }
            else
            {
                //提示基地等级不足
                Singleton<MessageTotalMgr>.Instance.PushMessage((int)GameEventCode.GameEvent_CommonErrorCode,
                    false,
                    (int)StringID.StoreNeedBase,
                    (int)CommonMesgType.MT_Int,
                    level);
            }
        }
        else
        {
            //打开商店
            ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Store/StoreUI");
            StoreUI panel = (StoreUI)componentBase;
            panel.Init();
        }
    }

    /// <summary>
    /// Sends the promote and reward ids recorded from the last Reward row, so a claim is only
    /// meaningful after setPanelType has handled one.
    /// </summary>
    public void OnClickDailyGetBtn()
    {
        LittleLoading.Open(20.0f);
        GameSendMsg.C2SGetPromoteReward(costGetPromoteId, costGetRewardId);
    }
    /// <summary>
    /// When the description is empty, the item name is shown as the tooltip body with an empty
    /// title.
    /// </summary>
    void OnClickPlaneIcon()
    {
        if (desStr == string.Empty)
        {
            DesTipMgr.OnenTip(string.Empty, nameStr, gameObject, new Vector3(-35, 0, 0), false);
        }
        else
        {
            DesTipMgr.OnenTip(nameStr, desStr, gameObject, new Vector3(-35, 0, 0));
        }

    }

    /// <summary>
    /// Builds a minimal S2CAirCraftCarrier for cvInfoId, with exp 0 and level and colour quality
    /// both 1, and opens the preview window with it.
    /// </summary>
    public void OnClickCVDes()
    {
        if (cvInfoId > 0)
        {
            S2CAirCraftCarrier sac = new S2CAirCraftCarrier();
            sac.exp = 0;
            sac.infoId = cvInfoId;
            sac.level = 1;
            sac.colorQuality = 1;

            ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesOtherPanel");
            CVDesOtherPanel panel = (CVDesOtherPanel)componentBase;
            panel.Init(sac, true);
        }
    }

    /// <summary>
    /// Opens the ranking window for the activity id stored by the last Init.
    /// </summary>
    public void OnClickRank()
    {
        ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayActivityCostRankPanel");
        PayActivityCostRankPanel panel = (PayActivityCostRankPanel)componentBase;
        panel.Init(curPromotePayId);
    }

    /// <summary>
    /// Hides the panel and every direct child of Consume_2_Table, including the rank entries added
    /// in setPanelType. The next Init switches the panel back on.
    /// </summary>
    public void resetPanel()
    {
        gameObject.SetActive(false);
        for (int i = 0; i < Consume_2_Table.transform.childCount; i++)
        {
            Consume_2_Table.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
