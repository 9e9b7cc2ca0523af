/*
 * Fills a pay-activity panel for one promote-pay event and keeps its countdown labels ticking.
 * Init resets the panel, works out the panel countdown and title from the event's begin date and
 * its config row, then hands off to setPanelType. For the GIFT activity type, setPanelType reads
 * the daily-recharge rows: coin rows become pooled entries in PromoteGiftTable, and gift rows fill
 * the item, plane or CV block with claim progress and enabled state. setPanelType stores the
 * activity and reward ids for OnClickDailyGetBtn, and the plane and CV ids for the detail-window
 * clicks. Update then lowers the four countdown fields once per tick until isEnd is set.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// Set isEnd only through Init and setPanelType, because Update and the end-of-activity labels both
/// read it.
/// </summary>
public class PayActivityGiftgivingPanel : MonoBehaviour
{
    public GameObject PromoteGiftTable;
    public GameObject ContinuousItem1;
    //每日礼包
    public GameObject PromoteGiftItemObj;
    public GameObject PromoteGiftItemTable;
    public UILabel PromoteGiftItemTitle;
    public UILabel PromoteGiftItemTimeLab;
    public UIButton PromoteGiftItemBtn;
    //每日CV
    public GameObject PromoteGiftCVObj;
    public UITexture PromoteGiftCVIcon;
    /// <summary>
    /// Kept so DownLoadAssetCallback can tell which finished download belongs to the CV picture.
    /// </summary>
    private string PromoteGiftCVIconStr;
    public UILabel PromoteGiftCVName;
    public UILabel PromoteGiftCVTitle;
    public UILabel PromoteGiftCVTimeLab;
    public UIButton PromoteGiftCVBtn;
    public UIGrid StarGrid;
    public CVSortSpColor PromoteGiftCVQua;
    //每日机型
    public GameObject PromoteGiftPlaneObj;
    public UITexture PromoteGiftPlaneIcon;
    /// <summary>
    /// Matched by DownLoadAssetCallback to reload the plane picture once its download completes.
    /// </summary>
    public string PromoteGiftPlaneIconStr;
    public UISprite PromoteGiftPlaneQua;
    public UILabel PromoteGiftPlaneName;
    public UILabel PromoteGiftPlaneTitle;
    public UILabel PromoteGiftPlaneTimeLab;
    public UIButton PromoteGiftPlaneBtn;
    //连续登录的礼包活动+不显示活动time  2保留两位无用控件 
    public GameObject PromoteGiftItem2;
    public UILabel PromoteGiftPanelTitle;
    public UILabel PromoteGiftPanelTime;
    /// <summary>
    /// Remaining seconds for the item, plane, CV and panel countdowns, set by Init and
    /// setPanelType. Update lowers each by one per tick and stops writing a label once its value
    /// reaches zero.
    /// </summary>
    float PromoteGiftItemTime;
    float PromoteGiftPlaneTime;
    float PromoteGiftCVTime;
    float PromoteGiftCDTime;
    /// <summary>
    /// Seconds between countdown ticks in Update.
    /// </summary>
    private float delattime = 1.0f;
    private GameObject payitemListPrefab;
    private string nameStr;
    private string desStr;
    /// <summary>
    /// Pool of at most six star sprites under StarGrid, filled lazily by GetFreeStar and reused
    /// across quality changes.
    /// </summary>
    private UISprite[] _StarGridChilds = new UISprite[6];
    /// <summary>
    /// Plane id from the last plane row shown. OnClickPlaneIcon opens details for it.
    /// </summary>
    private int curPlaneId = 0;
    /// <summary>
    /// When true, Update returns at once and the time labels show the fixed end text. It is a field
    /// and is only assigned inside the OverTime != -1 branches, so a row whose config OverTime is
    /// -1 keeps the value from an earlier call.
    /// </summary>
    private bool isEnd;
    /// <summary>
    /// Carrier id taken from the item's first argument. OnClickCVDes does nothing while it is zero
    /// or negative.
    /// </summary>
    private int curCVId;
    /// <summary>
    /// realtimeSinceStartup value after which the next countdown tick may run.
    /// </summary>
    float nexttime;
    private GameObject _StarPrefab;
    private bool ChangParent;
    /// <summary>
    /// Both ids stay zero until setPanelType meets a gift-type row, and the last such row processed
    /// wins. OnClickDailyGetBtn sends them as they stand.
    /// </summary>
    private int dailyGetPromoteId = 0;//每日礼包用 
    private int dailyGetRewardId = 0;//每日礼包用

    void Awake()
    {
        // Loaded only once per component and used as the template for every reward child added
        // under PromoteGiftItemTable.
        if (payitemListPrefab == null)
        {
            payitemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Pay/PayActivityItemList", false, true, true) as GameObject;
        }
    }
    /// <summary>
    /// Entry point for filling the panel. Both early returns leave the panel exactly as it was,
    /// because resetPanel runs only after these checks pass.
    /// </summary>
    public void Init(int promotePayId, ExlRow line, PromotePayEvent tempPay)
    {
        if (tempPay.EvetnType == 2)
        {
            return;
        }
        if (tempPay.PromotePay == null)
        {
            return;
        }
        // Hides the panel and all pooled table entries first, so a promotePayId of 0 leaves
        // everything hidden.
        resetPanel();
        if (tempPay.PromotePay.promotePayId != 0)
        {
            ContinuousItem1.gameObject.SetActive(true);
            PromoteGiftItem2.gameObject.SetActive(true);
            gameObject.SetActive(true);
            if (line != null)
            {
                // Begin date in whole seconds, taken from the string that endDateSeconds returns.
                long TTTimeBegin = long.Parse(PayAcvitityList.endDateSeconds(tempPay.PromotePay.beginDate));// 当前周期活动开始时间
                // The cast applies before the division, so this is whole days since begin. For
                // example, begin 1000 and now 91000 give 90000 / 86400 = day 0, which becomes 1 on
                // the next line.
                int curday = (int)(Game.GetServerTimeMilliseconds() / 1000 - TTTimeBegin) / (60 * 60 * 24);//当前是第几天
                GameDebug.Log("activityType == 1  daiy curday ==" + curday);
                curday = curday + 1;
                long TTTime = 0;
                int overtime = (int)line.GetRowField(ExlField_PromotePayNew.OverTime);
                if (overtime != -1)
                {
                    // End of the current day: begin plus curday full days. With the example above,
                    // 1000 + 86400 = 87400, so the panel countdown starts at 87400 - 91000 + …
                    // (the countdown is TTTime minus the current server second).
                    TTTime = TTTimeBegin + curday * 24 * 60 * 60;
                    // Compares the server-side overTime with the current server second. That
                    // decides isEnd and whether the panel countdown is zeroed or counts to the day
                    // boundary.
                    if (tempPay.PromotePay.overTime - Game.GetServerTimeMilliseconds() / 1000 > 0)
                    {
                        isEnd = true;
                        PromoteGiftCDTime = 0;
                    }
                    else
                    {
                        isEnd = false;
                        PromoteGiftCDTime = TTTime - Game.GetServerTimeMilliseconds() / 1000;
                    };
                }
                // The title stays blank when isEnd is true, and otherwise uses the translated
                // Header field of the config row.
                if (isEnd)
                {
                    PromoteGiftPanelTitle.text = string.Empty;
                }
                else
                {
                    PromoteGiftPanelTitle.text = ExlDataMgr.GetTranslation((string)line.GetRowField(ExlField_PromotePayNew.Header));
                }
                // The activity type comes from the config for promotePayId. setPanelType ignores
                // every type except GIFT.
                setPanelType(promotePayId, ExlField_PromotePayNew.GetPromoteId(promotePayId), tempPay.PromotePay);    
            }            
        }
        // Sits outside the line and id checks, so it reflects whatever isEnd holds, including a
        // value left by an earlier call.
        if (isEnd)
        {
            PromoteGiftPanelTime.text = ExlDataMgr.GetText(2000422);
        }               
    }

    /// <summary>
    /// Builds the rows for a GIFT activity. Coin rewards become pooled entries. A gift reward fills
    /// one of three fixed blocks, chosen by its RewardType field: 1 item, 2 plane, 3 CV.
    /// </summary>
    private void setPanelType(int promotePayId, int activityType, S2CPromotePay promotePay)
    {
        if (activityType == (int)PromoteType.GIFT)
        {
            // Entry names run from Item003 upward in the order the coin rows appear.
            int tItem = 3;
            List<ExlRow> DailyRewardList = ExlField_DailyRecharge.GetEntryListsByType(promotePayId);
            for (int i = 0; i < DailyRewardList.Count; i++)
            {
                if (DailyRewardList[i] != null)
                {
                    int rewardType = (int)DailyRewardList[i].GetRowField(ExlField_DailyRecharge.Type); //奖励类型
                    if (rewardType == (int)DailyRewardType.RPCY_Type_Coin)
                    {
                        // Entries come from the shared PayActivityPanel pool under
                        // PromoteGiftTable, which resetPanel hid beforehand.
                        PayActivityPanelEntry tEntry = PayActivityPanel.Instance.GetFreeItem(PromoteGiftTable);
                        tEntry.name = "Item" + string.Format("{0:d3}", tItem);
                        tEntry.InitDailyRecharge(activityType, DailyRewardList[i], promotePay,isEnd);
                        tItem = tItem + 1;
                    }
                    else if (rewardType == (int)DailyRewardType.RPCY_Type_Gift)
                    {
                        // Overwritten by every gift row, so the claim button sends the ids of the
                        // last gift row.
                        dailyGetPromoteId = promotePay.promotePayId;
                        dailyGetRewardId = (int)DailyRewardList[i].GetRowField(ExlField_DailyRecharge.ID);

                        int day = (int)DailyRewardList[i].GetRowField(ExlField_DailyRecharge.RewardType);  //1每日礼包  2每日机型  3每日CV
                        int canGetNum = 0;
                        //当前可领取数量
                        int gotState = 0;
                        // canGetNum counts rewards with state 2, plus state-1 rewards other than
                        // this row's. For example, states 2, 1, 1 for ids 10, 11, 12, with this
                        // row being id 12, give canGetNum 2 and gotState 1.
                        for (int s = 0; s < promotePay.rewards.Count; s++)
                        {
                            if (promotePay.rewards[s].state == 2 || (promotePay.rewards[s].state == 1 && promotePay.rewards[s].rewardId != dailyGetRewardId))
                            {
                                canGetNum = canGetNum + 1;
                            }
                            if (promotePay.rewards[s].rewardId == dailyGetRewardId)
                            {
                                gotState = promotePay.rewards[s].state; //1未领取 2已领取
                            }
                        }

                        #region 每日礼包
                        if (day == 1)//每日礼包
                        {
                            // Removes reward children left from an earlier fill before up to three
                            // new ones are added.
                            NGUITools.ClearChildren(PromoteGiftItemTable.transform);
                            //礼包 物品1
                            int itemID1 = (int)DailyRewardList[i].GetRowField(ExlField_DailyRecharge.RewardID_1);
                            // A reward id of 0 or -1 means the slot is empty, so no child is
                            // created for it.
                            if (itemID1 != 0 && itemID1 != -1)
                            {
                                GameObject new_Item1 = NGUITools.AddChild(PromoteGiftItemTable, payitemListPrefab);
                                if (new_Item1 != null)
                                {
                                    PayActivityItemList Comp_new_Item1 = new_Item1.GetComponent<PayActivityItemList>();
                                    Comp_new_Item1.Init(itemID1, (int)DailyRewardList[i].GetRowField(ExlField_DailyRecharge.RewardNUM_1));
                                }
                            }
                            //礼包 物品2
                            int itemID2 = (int)DailyRewardList[i].GetRowField(ExlField_DailyRecharge.RewardID_2);
                            if (itemID2 != 0 && itemID2 != -1)
                            {
                                GameObject new_Item2 = NGUITools.AddChild(PromoteGiftItemTable, payitemListPrefab);
                                if (new_Item2 != null)
                                {
                                    PayActivityItemList Comp_new_Item2 = new_Item2.GetComponent<PayActivityItemList>();
                                    Comp_new_Item2.Init(itemID2, (int)DailyRewardList[i].GetRowField(ExlField_DailyRecharge.RewardNUM_2));
                                }
                            }
                            //礼包 物品3
                            int itemID3 = (int)DailyRewardList[i].GetRowField(ExlField_DailyRecharge.RewardID_3);
                            if (itemID3 != 0 && itemID3 != -1)
                            {
                                GameObject new_Item3 = NGUITools.AddChild(PromoteGiftItemTable, payitemListPrefab);
                                if (new_Item3 != null)
                                {
                                    PayActivityItemList Comp_new_Item3 = new_Item3.GetComponent<PayActivityItemList>();
                                    Comp_new_Item3.Init(itemID3, (int)DailyRewardList[i].GetRowField(ExlField_DailyRecharge.RewardNUM_3));
                                }
                            }
                            // Lays out the freshly added children. Without this they would keep
                            // their spawn positions.
                            PromoteGiftItemTable.GetComponent<UITable>().Reposition();

                            int dayInt = (int)DailyRewardList[i].GetRowField(ExlField_DailyRecharge.Day);
                            int overTime = ExlField_PromotePayNew.GetOverTime(promotePay.promotePayId);
                            // A gotState of 2 hides the block and the shared ContinuousItem1. Any
                            // other state shows them and gates the button.
                            if (gotState != 2)//不等于领取了
                            {
                                ContinuousItem1.SetActive(true);
                                PromoteGiftItemObj.SetActive(true);
                                // The button is enabled and tinted white only when canGetNum
                                // reaches the row's Day value. Otherwise it is disabled and tinted
                                // black. In the example, 2 < 3 keeps it disabled.
                                if (canGetNum >= dayInt)
                                {
                                    PromoteGiftItemBtn.enabled = true;
                                    PromoteGiftItemBtn.GetComponentInChildren<UISprite>().color = new Color(1, 1, 1);
                                }
                                else
                                {
                                    PromoteGiftItemBtn.enabled = false;
                                    PromoteGiftItemBtn.GetComponentInChildren<UISprite>().color = new Color(0, 0, 0);
                                }

                            }
                            else//等于
                            {
                                ContinuousItem1.SetActive(false);
                                PromoteGiftItemObj.SetActive(false);
                                PromoteGiftItemTimeLab.gameObject.SetActive(false);
                            }

                            long semiTime = 0;
                            if (overTime != -1)
                            {
                                // Deadline is begin plus OverTime whole days from the config. The
                                // countdown field gets the seconds left until then, or 0 when
                                // isEnd is set.
                                semiTime = long.Parse(PayAcvitityList.endDateSeconds(promotePay.beginDate)) + overTime * 24 * 60 * 60;
                                if (promotePay.overTime - Game.GetServerTimeMilliseconds() / 1000 > 0)
                                {
                                    isEnd = true;
                                    PromoteGiftItemTime = 0;
                                }
                                else
                                {
                                    isEnd = false;
                                    PromoteGiftItemTime = semiTime - Game.GetServerTimeMilliseconds() / 1000;
                                };
                            }
                            if (isEnd)
                            {
                                PromoteGiftItemTitle.text = string.Empty;
                            }
                            else
                            {
                                // Shows progress as "canGetNum/Day" inside text 2000338, for
                                // example "2/3".
                                PromoteGiftItemTitle.text = string.Format(ExlDataMgr.GetText(2000338), (canGetNum + "/" + dayInt));
                            }

                        }
                        #endregion

                        #region 每天机型
                        else if (day == 2)//每日机型
                        {
                            int itemID1 = (int)DailyRewardList[i].GetRowField(ExlField_DailyRecharge.RewardID_1);
                            if (itemID1 != 0 && itemID1 != -1)
                            {
                                // The plane id, icon, name and description are kept only when the
                                // first reward id is set. Otherwise values from an earlier fill
                                // remain.
                                curPlaneId = itemID1;
                                PromoteGiftPlaneIconStr = ExlField_Item.GetItemRes(itemID1);
                                // The texture may still be downloading. DownLoadAssetCallback
                                // reloads it when the asset named by PromoteGiftPlaneIconStr
                                // arrives.
                                PromoteGiftPlaneIcon.mainTexture = GameAssetCache.LoadTexture(PromoteGiftPlaneIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
                                PromoteGiftPlaneName.text = ExlField_Item.GetItemName(itemID1, 0);
                                PromoteGiftPlaneQua.color = AirItemList.GetqualityLineIcon(ExlField_Item.GetItemQua(itemID1));
                                nameStr = ExlField_Item.GetItemName(itemID1, 0);
                                desStr = ExlField_Item.GetItemDes(itemID1);
                            }
                            // From here the plane block repeats the item block's visibility,
                            // button-gating, deadline and title steps using its own widgets.
                            int dayInt = (int)DailyRewardList[i].GetRowField(ExlField_DailyRecharge.Day);
                            int overTime = ExlField_PromotePayNew.GetOverTime(promotePay.promotePayId);
                            if (gotState != 2)//不等于领取了
                            {
                                ContinuousItem1.SetActive(true);
                                PromoteGiftPlaneObj.SetActive(true);
                                if (canGetNum >= dayInt)
                                {
                                    PromoteGiftPlaneBtn.enabled = true;
                                    PromoteGiftPlaneBtn.GetComponentInChildren<UISprite>().color = new Color(1, 1, 1);
                                }
                                else
                                {
                                    PromoteGiftPlaneBtn.enabled = false;
                                    PromoteGiftPlaneBtn.GetComponentInChildren<UISprite>().color = new Color(0, 0, 0);
                                }
                            }
                            else//等于
                            {
                                ContinuousItem1.SetActive(false);
                                PromoteGiftPlaneObj.SetActive(false);
                            }
                            long semiTime = 0;
                            if (overTime != -1)
                            {
                                semiTime = long.Parse(PayAcvitityList.endDateSeconds(promotePay.beginDate)) + overTime * 24 * 60 * 60;
                                if (promotePay.overTime - Game.GetServerTimeMilliseconds() / 1000 > 0)
                                {
                                    isEnd = true;
                                    PromoteGiftPlaneTime = 0;
                                }
                                else
                                {
                                    isEnd = false;
                                    PromoteGiftPlaneTime = semiTime - Game.GetServerTimeMilliseconds() / 1000;
                                };
                            }
                            if (isEnd)
                            {
                                PromoteGiftPlaneTitle.text = string.Empty;
                            }
                            else
                            {
                                PromoteGiftPlaneTitle.text = string.Format(ExlDataMgr.GetText(2000338), (canGetNum + "/" + dayInt));
                            }
                        }
                        #endregion
                        #region 每天CV
                        else if (day == 3)//每天CV
                        {

                            int cvQuality = 0;

                            int itemID1 = (int)DailyRewardList[i].GetRowField(ExlField_DailyRecharge.RewardID_1);
                            // The carrier id is the item's first argument, not the reward id
                            // itself.
                            curCVId = ExlField_Item.GetItemArg1(itemID1);
                            if (curCVId != 0 && curCVId != -1)
                            {
                                PromoteGiftCVIconStr = ExlField_CVData.GetBodyRes(curCVId);
                                PromoteGiftCVIcon.mainTexture = GameAssetCache.LoadTexture(PromoteGiftCVIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
                                PromoteGiftCVName.text = ExlField_CVData.GetName(curCVId);
                                cvQuality = ExlField_CVData.GetQuality(curCVId);
                                // The star count equals the carrier quality. A quality of 4 shows
                                // four stars.
                                SetStarByQualityOld(cvQuality);
                                // Only qualities 2 to 5 recolor the quality badge. Other values
                                // leave the colors from a previous fill.
                                if (cvQuality == 2)
                                {
                                    PromoteGiftCVQua.gameObject.GetComponent<UISprite>().color = new Color(0x18 / 255f, 0x8D / 255f, 0x04 / 255f);
                                    PromoteGiftCVQua.SetPinColor(new Color(0x6D / 255f, 0xF6 / 255f, 0x3C / 255f));
                                    PromoteGiftCVQua.SetDiColor(new Color(0x63 / 255f, 0xDB / 255f, 0x34 / 255f));
                                }
                                if (cvQuality == 3)
                                {
                                    PromoteGiftCVQua.gameObject.GetComponent<UISprite>().color = new Color(0x10 / 255f, 0x61 / 255f, 0xAD / 255f);
                                    PromoteGiftCVQua.SetPinColor(new Color(0x69 / 255f, 0xC8 / 255f, 0xF6 / 255f));
                                    PromoteGiftCVQua.SetDiColor(new Color(0x0F / 255f, 0x92 / 255f, 0xFF / 255f));
                                }
                                if (cvQuality == 4)
                                {
                                    PromoteGiftCVQua.gameObject.GetComponent<UISprite>().color = new Color(0x89 / 255f, 0x1F / 255f, 0x82 / 255f);
                                    PromoteGiftCVQua.SetPinColor(new Color(0xF3 / 255f, 0x69 / 255f, 0xF6 / 255f));
                                    PromoteGiftCVQua.SetDiColor(new Color(0xFF / 255f, 0x44 / 255f, 0xFA / 255f));
                                }
                                if (cvQuality == 5)
                                {
                                    PromoteGiftCVQua.gameObject.GetComponent<UISprite>().color = new Color(0xD4 / 255f, 0x4B / 255f, 0x00 / 255f);
                                    PromoteGiftCVQua.SetPinColor(new Color(0xFF / 255f, 0x8E / 255f, 0x00 / 255f));
                                    PromoteGiftCVQua.SetDiColor(new Color(0xD6 / 255f, 0x42 / 255f, 0x00 / 255f));
                                }
                            }
                            // The remaining CV steps repeat the item block's visibility, gating,
                            // deadline and title logic with the CV widgets.
                            int dayInt = (int)DailyRewardList[i].GetRowField(ExlField_DailyRecharge.Day);
                            int overTime = ExlField_PromotePayNew.GetOverTime(promotePay.promotePayId);
                            if (gotState != 2)//不等于领取了
                            {
                                ContinuousItem1.SetActive(true);
                                PromoteGiftCVObj.SetActive(true);
                                if (canGetNum >= dayInt)
                                {
                                    PromoteGiftCVBtn.enabled = true;
                                    PromoteGiftCVBtn.GetComponentInChildren<UISprite>().color = new Color(1, 1, 1);
                                }
                                else
                                {
                                    PromoteGiftCVBtn.enabled = false;
                                    PromoteGiftCVBtn.GetComponentInChildren<UISprite>().color = new Color(0, 0, 0);
                                }

                            }
                            else//等于
                            {
                                ContinuousItem1.SetActive(false);
                                PromoteGiftCVObj.SetActive(false);
                            }
                            long semiTime = 0;
                            if (overTime != -1)
                            {
                                semiTime = long.Parse(PayAcvitityList.endDateSeconds(promotePay.beginDate)) + overTime * 24 * 60 * 60;
                                if (promotePay.overTime - Game.GetServerTimeMilliseconds() / 1000 > 0)
                                {
                                    isEnd = true;
                                    PromoteGiftCVTime = 0;
                                }
                                else
                                {
                                    isEnd = false;
                                    PromoteGiftCVTime = semiTime - Game.GetServerTimeMilliseconds() / 1000;
                                };
                            }
                            if (isEnd)
                            {
                                PromoteGiftCVTitle.text = string.Empty;
                            }
                            else
                            {
                                PromoteGiftCVTitle.text = string.Format(ExlDataMgr.GetText(2000338), (canGetNum + "/" + dayInt));
                            }
                        }
                        #endregion
                    }
                }
            }
            // Checked once after all rows, so the final isEnd value decides the text for all three
            // time labels.
            if (isEnd)
            {
                PromoteGiftItemTimeLab.text = ExlDataMgr.GetText(2000422);
                PromoteGiftCVTimeLab.text = ExlDataMgr.GetText(2000422);
                PromoteGiftPlaneTimeLab.text = ExlDataMgr.GetText(2000422);
            }
            // Re-lays out the coin entries, then resets the scroll position. This needs a
            // UIScrollView on the table's parent.
            PromoteGiftTable.GetComponent<UITable>().Reposition();
            PromoteGiftTable.transform.parent.GetComponent<UIScrollView>().ResetPosition();

        }
    }


    /// <summary>
    /// Called when an asynchronous texture load finishes. Names are compared case-insensitively,
    /// and only a matching icon reloads its texture.
    /// </summary>
    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        // Skipped if this icon string was never set, for example when no carrier row has been shown
        // yet.
        if (PromoteGiftCVIconStr != null && PromoteGiftCVIconStr.ToLower() == assetName)
        {
            PromoteGiftCVIcon.mainTexture = GameAssetCache.LoadTexture(PromoteGiftCVIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        // Unlike the CV check above, this line uses PromoteGiftPlaneIconStr without a null test.
        if (PromoteGiftPlaneIconStr.ToLower() == assetName)
        {
            PromoteGiftPlaneIcon.mainTexture = GameAssetCache.LoadTexture(PromoteGiftPlaneIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// One tick runs at most every delattime seconds of real time. Each tick lowers every countdown
    /// by exactly one.
    /// </summary>
    void Update()
    {
        if (isEnd)
            return;
        if (Time.realtimeSinceStartup > nexttime)
        {
            nexttime = Time.realtimeSinceStartup + delattime;
            PromoteGiftCDTime--;
            PromoteGiftItemTime--;
            PromoteGiftCVTime--;
            PromoteGiftPlaneTime--;
            // A label is written only while its countdown is positive, so at zero it keeps its
            // last text.
            if (PromoteGiftCDTime > 0)
            {
                PromoteGiftPanelTime.text = ExlDataMgr.GetText(2000341) + DateTimeExtend.ToDayHourMinuteSecondString((int)PromoteGiftCDTime);
            }
            if (PromoteGiftItemTime > 0)
            {
                PromoteGiftItemTimeLab.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)PromoteGiftItemTime);
            }
            if (PromoteGiftCVTime > 0)
            {
                PromoteGiftCVTimeLab.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)PromoteGiftCVTime);
            }
            if (PromoteGiftPlaneTime > 0)
            {
                PromoteGiftPlaneTimeLab.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)PromoteGiftPlaneTime);
            }
        }
    }

    /// <summary>
    /// Hides every pooled star, then activates or creates one per quality point, naming them star0,
    /// star1 and so on. Does nothing when StarGrid is unassigned.
    /// </summary>
    public void SetStarByQualityOld(int qualityOld)
    {
        int i = 0;
        if (StarGrid == null)
            return;
        SetStarsActive(false);
        for (int star = 0; star < qualityOld; star++)
        {
            UISprite ChildSprite = GetFreeStar();
            ChildSprite.gameObject.name = "star" + i;
            i++;
        }
        StarGrid.Reposition();
    }

    /// <summary>
    /// Returns the first inactive pooled star after reactivating it. If the scan reaches an empty
    /// slot first, it instantiates the star prefab under StarGrid and stores it in that slot.
    /// </summary>
    private UISprite GetFreeStar()
    {
        int i = 0;
        for (int slot = 0; slot < _StarGridChilds.Length; slot++)
        {
            i = slot;
            // The scan stops at the first empty slot, so i is where a new star is stored.
            if (_StarGridChilds[slot] == null)
            {
                break;
            }
            if (!_StarGridChilds[slot].gameObject.activeSelf)
            {
                _StarGridChilds[slot].gameObject.SetActive(true);
                return _StarGridChilds[slot];
            }
        }
        // The star prefab is loaded lazily and cached for later stars.
        if (_StarPrefab == null)
            _StarPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVBaseStarsPrefab", false, true, true) as GameObject;
        GameObject NewObject = NGUITools.AddChild(StarGrid.gameObject, _StarPrefab);
        if (NewObject == null)
        {
            return null;
        }
        UISprite NewChildSprite = NewObject.GetComponent<UISprite>();
        // Returns null instead of storing when i falls outside the six-slot pool.
        if (i > _StarGridChilds.Length - 1)
        {
            return null;
        }
        _StarGridChilds[i] = NewChildSprite;
        return _StarGridChilds[i];
    }

    /// <summary>
    /// Only changes stars whose active state differs, and skips slots that were never filled.
    /// </summary>
    private void SetStarsActive(bool active)
    {
        for (int i = 0; i < _StarGridChilds.Length; i++)
        {
            if (_StarGridChilds[i] != null && _StarGridChilds[i].gameObject.activeSelf != active)
            {
                _StarGridChilds[i].gameObject.SetActive(active);
            }
        }
    }

    // 点击CV具体信息的显示跳转//
    public void OnClickCVDes()
    {
        // Does nothing until a CV row has set a positive carrier id.
        if (curCVId <= 0)
        {
            return;
        }
        // Builds a level-1 carrier with zero exp and color quality 1, so the detail window shows
        // base values for curCVId.
        S2CAirCraftCarrier cvData = new S2CAirCraftCarrier();
        cvData.exp = 0;
        cvData.infoId = curCVId;
        cvData.level = 1;
        cvData.colorQuality = 1;
        ComponentBase tempcom = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesOtherPanel", 0);
        CVDesOtherPanel panel = tempcom as CVDesOtherPanel;
        panel.Init(cvData, true);
    }

    /// <summary>
    /// Opens the aircraft info window for curPlaneId as a level-1 plane, using the AirPlane config
    /// row with the same id.
    /// </summary>
    private void OnClickPlaneIcon()
    {
        ComponentBase temp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirInfoUI", 0);
        AirInfoUI AirInfo = temp as AirInfoUI;
        PBItem item = new PBItem();
        PBPlaneInfo plane_info = new PBPlaneInfo();
        plane_info.level = 1;
        plane_info.plane_id = curPlaneId;
        item.item_id = curPlaneId;
        item.plane = plane_info;
        ExlRow row = ExlDataMgr.AirPlane.GetRowById(curPlaneId);
        AirInfo.InitAirInfoState(item, row, 0, false, false, false);
        AirInfo.SetInfoShow();
        AirInfo.setCheckDecBtn(true);
        // Dismisses any weak guide once the info window is open.
        WorldUIMain.Instance.HideWeakGuide();
    }
    //限时领取的节点
    public void OnClickDailyGetBtn()
    {
        // Opens the loading overlay before the request is sent.
        LittleLoading.Open(20f);
        // Uses the ids stored by setPanelType, which are zero if no gift row was processed.
        GameSendMsg.C2SGetPromoteReward(dailyGetPromoteId, dailyGetRewardId);
    }

    /// <summary>
    /// Hides the panel and every child of PromoteGiftTable. Entries from an earlier Init stay
    /// hidden unless setPanelType activates them again.
    /// </summary>
    public void resetPanel()
    {
        gameObject.SetActive(false);
        for (int i = 0; i < PromoteGiftTable.transform.childCount; i++)
        {
            PromoteGiftTable.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
