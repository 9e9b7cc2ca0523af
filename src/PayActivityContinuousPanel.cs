/*
 * Shows a continuous-recharge promotion: a countdown and header, a table of recharge rows, and one
 * collectable reward card that is an item bundle, a plane or a carrier. Init checks the event,
 * hides old content through resetPanel, works out the activity countdown and then calls
 * setPanelType. setPanelType builds the rows and the card from the DailyRecharge config and the
 * server's reward states. Remaining seconds are stored in the shared Game.PayMsg state, and
 * UpdateTime rewrites the labels from seconds passed in. The isEnd field is shared by Init and
 * setPanelType, and the last value written decides the ended text.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_pb;

public class PayActivityContinuousPanel : MonoBehaviour
{
    /// <summary>
    /// Parent of the recharge rows. setPanelType fills it, resetPanel hides its children, and its
    /// parent must carry a UIScrollView because setPanelType resets that view.
    /// </summary>
    public GameObject ContinuousPayTable;

    /// <summary>
    /// Container for the collectable reward card. Init shows it, and the plane and carrier branches
    /// hide it again once their reward is collected.
    /// </summary>
    public GameObject ContinuousItem1;

    public GameObject ContinuousItemObj;

    /// <summary>
    /// Receives up to three reward item entries cloned from payitemListPrefab, and is cleared
    /// before each item-reward build.
    /// </summary>
    public GameObject ContinuousItemTable;

    public UILabel Continuous_RewardItemTitle;

    public UILabel Continuous_RewardItemTimeLab;

    public UIButton Continuous_RewardItemBtn;

    public UILabel CostLabel;

    /// <summary>
    /// Card shown for a carrier reward. It is hidden once that reward is collected.
    /// </summary>
    public GameObject ContinuousCVObj;
    public GameObject Continuous_RewardCVIcon;
    /// <summary>
    /// Resource id of the carrier model, passed to SetCVIcon.
    /// </summary>
    private string Continuous_RewardCVIconStr;
    public UILabel Continuous_RewardCVName;
    public UILabel Continuous_RewardCVTitle;
    public UILabel Continuous_RewardCVTimeLab;
    public UIButton Continuous_RewardCVBtn;
    /// <summary>
    /// Grid for the quality stars. SetStarByQualityOld does nothing while it is null.
    /// </summary>
    public UIGrid StarGrid;
    /// <summary>
    /// Quality frame whose sprite, pin and base colours follow carrier qualities 1 to 4.
    /// </summary>
    public CVSortSpColor Continuous_RewardCVQua;

    /// <summary>
    /// Card shown for a plane reward. It is hidden once that reward is collected.
    /// </summary>
    public GameObject Continuous_RewardPlaneObj;
    public UITexture Continuous_RewardPlaneIcon;
    /// <summary>
    /// Texture name of the plane icon. DownLoadAssetCallback compares downloaded asset names
    /// against it, ignoring case, before reloading the icon.
    /// </summary>
    public string Continuous_RewardPlaneIconStr;
    public UISprite Continuous_RewardPlaneQua;
    public UILabel Continuous_RewardPlaneName;
    public UILabel Continuous_RewardPlaneTitle;
    public UILabel Continuous_RewardPlaneTimeLab;
    public UIButton Continuous_RewardPlaneBtn;

    public GameObject ContinuousItem2;

    public UILabel ContinuousPayPanelTitle;

    public UILabel ContinuousPayPanelTime;

    /// <summary>
    /// Prefab for one reward item entry. It is loaded in Awake if not already set.
    /// </summary>
    GameObject payitemListPrefab;

    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened panel.
    /// </summary>
    private static PayActivityContinuousPanel _instance;
    public static PayActivityContinuousPanel Instance
    {
        get { return _instance; }
    }

    string nameStr;
    string desStr;
    /// <summary>
    /// Plane item id on the card, read by OnClickPlaneIcon. It keeps its last value when a later
    /// plane row has an empty id.
    /// </summary>
    int curPlaneId;
    /// <summary>
    /// Whether the activity or reward period has run out. Init and each reward branch of
    /// setPanelType overwrite it only when their over value is not -1. Otherwise it keeps the value
    /// from the previous evaluation, including one from an earlier Init.
    /// </summary>
    bool isEnd;
    /// <summary>
    /// Carrier id taken from the reward item's first argument. OnClickCVDes opens nothing while it
    /// is zero or negative.
    /// </summary>
    int curCVId;

    /// <summary>
    /// Created on first use by SetCVIcon and reused for every later carrier.
    /// </summary>
    private CreateModelHelper _modelHelper;

    void Awake()
    {
        _instance = this;
        if (payitemListPrefab == null)
        {
            payitemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Pay/PayActivityItemList") as GameObject;
        }
        // Removed again in OnDestroy, so a destroyed panel stops handling promotion pushes.
        Game.Instance.OnPromotePayEvt += Refresh;
    }

    void OnDestroy()
    {
        Game.Instance.OnPromotePayEvt -= Refresh;
    }

    /// <summary>
    /// Handles each pushed S2CPromotePay. If the reward stored as dailyGetRewardId is marked as
    /// already received, the item card button is disabled, its sprite is turned black and its label
    /// switches to the collected text. Only the item card changes here; the plane and carrier cards
    /// change only when Init runs again.
    /// </summary>
    void Refresh(S2CPromotePay promotePay)
    {
        for (int i = 0; i < promotePay.rewards.Count; i++)
        {
            if (promotePay.rewards[i].rewardId == dailyGetRewardId
                && promotePay.rewards[i].state == (int)ReceiveState.RSAlreadyReveive)
            {
                // A disabled button with a black sprite is how every card here shows a button that
                // can't be pressed.
                Continuous_RewardItemBtn.enabled = false;
                Continuous_RewardItemBtn.GetComponentInChildren<UISprite>().color = new Color(0, 0, 0);
                CostLabel.text = ExlDataMgr.GetText(4812);
                // Stops at the first match. dailyGetRewardId stays 0 until setPanelType has seen a
                // collect row.
                break;
            }
        }
    }

    /// <summary>
    /// Init the specified promotePayId, line and tempPay.
    /// </summary>
    /// <param name="promotePayId">Promote pay identifier.</param>
    /// <param name="line">Line.</param>
    /// <param name="tempPay">Temporary pay.</param>
    public void Init(int promotePayId, ExlRow line, PromotePayEvent tempPay)
    {
        // A switched-off event or a missing payload returns before anything is touched, so the
        // panel keeps whatever it showed before.
        if (tempPay.EvetnType == (int)PromotyStateType.PromotyStatus_Off)
        {
            return;
        }

        if (tempPay.PromotePay == null)
        {
            return;
        }

        // Hides the panel and every row before rebuilding. If promotePayId is 0 below, the panel
        // stays hidden.
        resetPanel();
        if (tempPay.PromotePay.promotePayId != 0)
        {
            ContinuousItem1.gameObject.SetActive(true);
            ContinuousItem2.gameObject.SetActive(true);
            this.gameObject.SetActive(true);

            if (null != line)
            {
                // Activity start in seconds, parsed from the string that endDateSeconds returns
                // for the begin date. A non-numeric string throws here.
                long beginDate = long.Parse(PayAcvitityList.endDateSeconds(tempPay.PromotePay.beginDate));
                // Whole days elapsed since the start. Example: a start of 0 and a server time of
                // 90000 s give 90000 / 86400 = 1, and the increment below turns that into day 2,
                // the current day counted from 1.
                int day = (int)(Game.GetServerTimeMilliseconds() / 1000 - beginDate) / 86400;
                GameDebug.Log("activityType == 1  daiy curday ==" + day);
                day++;
                long overTime = 0;
                // When the config value is -1, the countdown block is skipped and isEnd keeps its
                // earlier value.
                int over = (int)line.GetRowField(ExlField_PromotePayNew.OverTime);

                //-1表示不结束
                if (over != -1)
                {
                    // End of the current day counted from the start. With start 0 and day 2,
                    // overTime is 172800, so at server time 90000 the countdown is 82800 s.
                    overTime = beginDate + day * 24 * 60 * 60;
                    // A server over time of zero or less, or one still in the future, keeps the
                    // countdown running. Only a positive over time already in the past marks the
                    // activity ended.
                    if (tempPay.PromotePay.overTime <= 0)
                    {
                        isEnd = false;
                        // The remaining seconds and the countdown flag go to the shared
                        // Game.PayMsg state, not to a field of this panel.
                        Game.PayMsg.ContinuousPayCDTime = overTime - Game.GetServerTimeMilliseconds() / 1000;
                        Game.PayMsg.IsContinuousCD = true;
                    }
                    else if (tempPay.PromotePay.overTime - Game.GetServerTimeMilliseconds() / 1000 > 0)
                    {
                        isEnd = false;
                        Game.PayMsg.ContinuousPayCDTime = overTime - Game.GetServerTimeMilliseconds() / 1000;
                        Game.PayMsg.IsContinuousCD = true;
                    }
                    else
                    {
                        isEnd = true;
                        Game.PayMsg.ContinuousPayCDTime = 0;
                        // Writes a zero countdown. If isEnd is still true after setPanelType, the
                        // ended text set at the end of Init replaces it.
                        ContinuousPayPanelTime.text = ExlDataMgr.GetText(2000341) + DateTimeExtend.ToDayHourMinuteSecondString((int)Game.PayMsg.ContinuousPayCDTime);
                        Game.PayMsg.IsContinuousCD = false;
                    }
                }
                if (isEnd)
                {
                    ContinuousPayPanelTitle.text = string.Empty;
                }
                else
                {
                    ContinuousPayPanelTitle.text = ExlDataMgr.GetTranslation((string)line.GetRowField(ExlField_PromotePayNew.Header));
                }

                // The activity type comes from the promote config for this id. setPanelType acts
                // only on the daily-recharge type and may rewrite isEnd.
                setPanelType(promotePayId, ExlField_PromotePayNew.GetPromoteId(promotePayId), tempPay.PromotePay);
            }
        }
        // Checked after setPanelType, so an ended reward period found there also switches the main
        // time label to the ended text, and an open period found there cancels it.
        if (isEnd)
        {
            ContinuousPayPanelTime.text = ExlDataMgr.GetText(2000422);
        }
    }

    private void SetCVIcon(GameObject texture, string strResId)
    {
        // Attaches the model helper prefab under the given object only on the first call. Every
        // call then asks the helper to create or refresh the model for strResId.
        if (_modelHelper == null)
        {
            UnityEngine.Object objPrefab = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper");

            GameObject objRole = objPrefab as GameObject;
            if (objRole != null)
            {
                GameObject obj = NGUITools.AddChild(texture.gameObject, objRole);
                _modelHelper = obj.GetComponent<CreateModelHelper>();
            }
        }

        _modelHelper.CreateOrRefresh(strResId);
    }

    private void setPanelType(int promotePayId, int activityType, S2CPromotePay promotePay)
    {
        // 附属每日充值
        if (activityType == (int)PromoteType.DailyRecharge)
        {
            // Builds the recharge rows and the reward card for a daily-recharge activity from the
            // config rows of promotePayId, matched against the reward states in promotePay; any
            // other type adds nothing. Row names count up in three-digit form from Item003, giving
            // Item003, Item004 and so on.
            int childCount = 3;
            List<ExlRow> lineList = ExlField_DailyRecharge.GetEntryListsByType(promotePayId);

            for (int i = 0; i < lineList.Count; i++)
            {
                if (lineList[i] == null)
                {
                    continue;
                }

                // Type ONE rows become recharge entries and type TWO is the collect reward. Other
                // types are skipped.
                int Type = (int)lineList[i].GetRowField(ExlField_DailyRecharge.Type);
                // 充值项
                if (Type == (int)DailyRechargeType.ONE)
                {
                    // The entry is taken from PayActivityPanel's pool for this table and
                    // initialised with isEnd as Init left it.
                    PayActivityPanelEntry itemObj = PayActivityPanel.Instance.GetFreeItem(ContinuousPayTable);
                    itemObj.name = "Item" + string.Format("{0:d3}", childCount);
                    itemObj.InitDailyRecharge(activityType, lineList[i], promotePay, isEnd);
                    childCount++;
                }
                // 领取项
                else if (Type == (int)DailyRechargeType.TWO)
                {
                    // Stored for OnClickDailyGetBtn and Refresh. If there are several collect
                    // rows, the last one wins.
                    dailyGetPromoteId = promotePay.promotePayId;
                    dailyGetRewardId = (int)lineList[i].GetRowField(ExlField_DailyRecharge.ID);
                    int RewardType = (int)lineList[i].GetRowField(ExlField_DailyRecharge.RewardType);
                    int state = 0;
                    int curDay = 0;
                    // curDay counts the rewards other than the collect reward that are received or
                    // claimable. state takes the collect reward's own state and stays 0 if the
                    // server lists none. Example: day 1 received, day 2 claimable and the collect
                    // reward claimable give curDay 2.
                    for (int j = 0; j < promotePay.rewards.Count; j++)
                    {
                        // && binds tighter than ||, so this reads as (received and not the collect
                        // reward) or (claimable and not the collect reward).
                        if (promotePay.rewards[j].state == (int)ReceiveState.RSAlreadyReveive
                            && promotePay.rewards[j].rewardId != dailyGetRewardId
                            || promotePay.rewards[j].state == (int)ReceiveState.RSCanReveive
                            && promotePay.rewards[j].rewardId != dailyGetRewardId)
                        {
                            curDay++;
                        }
                        if (promotePay.rewards[j].rewardId == dailyGetRewardId)
                        {
                            state = promotePay.rewards[j].state;
                        }
                    }
                    if (RewardType == (int)RewardTypeEunm.ITEM_REWARD)
                    {
                        // Clearing first keeps a rebuild from stacking a second set of entries.
                        NGUITools.ClearChildren(ContinuousItemTable.transform, false);
                        int itemId = (int)lineList[i].GetRowField(ExlField_DailyRecharge.RewardID_1);
                        // Both 0 and -1 mean an empty slot. The same test guards the second and
                        // third slots.
                        if (itemId != 0 && itemId != -1)
                        {
                            GameObject gameObj = NGUITools.AddChild(ContinuousItemTable, payitemListPrefab);
                            if (gameObj != null)
                            {
                                gameObj.GetComponent<PayActivityItemList>().Init(itemId, (int)lineList[i].GetRowField(ExlField_DailyRecharge.RewardNUM_1));
                            }
                        }

                        int itemId1 = (int)lineList[i].GetRowField(ExlField_DailyRecharge.RewardID_2);
                        if (itemId1 != 0 && itemId1 != -1)
                        {
                            GameObject gameObj1 = NGUITools.AddChild(ContinuousItemTable, payitemListPrefab);
                            if (gameObj1 != null)
                            {
                                gameObj1.GetComponent<PayActivityItemList>().Init(itemId1, (int)lineList[i].GetRowField(ExlField_DailyRecharge.RewardNUM_2));
                            }
                        }

                        int itemId2 = (int)lineList[i].GetRowField(ExlField_DailyRecharge.RewardID_3);
                        if (itemId2 != 0 && itemId2 != -1)
                        {
                            GameObject gameObj2 = NGUITools.AddChild(ContinuousItemTable, payitemListPrefab);
                            if (gameObj2 != null)
                            {
                                gameObj2.GetComponent<PayActivityItemList>().Init(itemId2, (int)lineList[i].GetRowField(ExlField_DailyRecharge.RewardNUM_3));
                            }
                        }
                        // Lays the table out once, after all entries are added.
                        ContinuousItemTable.GetComponent<UITable>().Reposition();

                        // count is the number of days required. over is the reward period in days
                        // from the promote config, and -1 skips the countdown.
                        int count = (int)lineList[i].GetRowField(ExlField_DailyRecharge.Day);
                        int over = ExlField_PromotePayNew.GetOverTime(promotePay.promotePayId);

                        ContinuousItem1.SetActive(true);
                        ContinuousItemObj.SetActive(true);
                        // 是否可领取奖励
                        if (state != (int)ReceiveState.RSAlreadyReveive)
                        {
                            if (curDay >= count)
                            {
                                Continuous_RewardItemBtn.enabled = true;
                                Continuous_RewardItemBtn.GetComponentInChildren<UISprite>().color = new Color(1, 1, 1);
                            }
                            else
                            {
                                Continuous_RewardItemBtn.enabled = false;
                                Continuous_RewardItemBtn.GetComponentInChildren<UISprite>().color = new Color(0, 0, 0);
                            }
                            CostLabel.text = ExlDataMgr.GetText(2000316);
                        }
                        else
                        {
                            Continuous_RewardItemBtn.enabled = false;
                            Continuous_RewardItemBtn.GetComponentInChildren<UISprite>().color = new Color(0, 0, 0);
                            // A collected item reward hides its countdown, but its card stays
                            // visible.
                            Continuous_RewardItemTimeLab.gameObject.SetActive(false);
                            CostLabel.text = ExlDataMgr.GetText(4812);
                        }

                        long overTime = 0;
                        if (over != -1)
                        {
                            // The reward end is the start plus over days, so over 7 gives start +
                            // 604800 s. Unlike Init, this does not depend on the current day.
                            overTime = long.Parse(PayAcvitityList.endDateSeconds(promotePay.beginDate)) + over * 24 * 60 * 60;
                            // Uses the same three cases as Init, writing the item card countdown.
                            if (promotePay.overTime <= 0)
                            {
                                isEnd = false;
                                Game.PayMsg.Continuous_RewardItemTime = overTime - Game.GetServerTimeMilliseconds() / 1000;
                                Game.PayMsg.IsContinuousCD = true;
                            }
                            else if (promotePay.overTime - Game.GetServerTimeMilliseconds() / 1000 > 0)
                            {
                                isEnd = false;
                                Game.PayMsg.Continuous_RewardItemTime = overTime - Game.GetServerTimeMilliseconds() / 1000;
                                Game.PayMsg.IsContinuousCD = true;
                            }
                            else
                            {
                                isEnd = true;
                                Game.PayMsg.Continuous_RewardItemTime = 0;
                                Continuous_RewardItemTimeLab.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)Game.PayMsg.Continuous_RewardItemTime);
                                Game.PayMsg.IsContinuousCD = false;
                            }
                        }
                        if (isEnd)
                        {
                            Continuous_RewardItemTitle.text = string.Empty;
                        }
                        else
                        {
                            // Shows progress such as 2/7 through the format text.
                            Continuous_RewardItemTitle.text = string.Format(ExlDataMgr.GetText(2000338), curDay + "/" + count);
                        }
                    }
                    else if (RewardType == (int)RewardTypeEunm.AIR_PLANE_REWARD)
                    {
                        // The plane card uses only the first reward slot.
                        int itemId = (int)lineList[i].GetRowField(ExlField_DailyRecharge.RewardID_1);
                        if (itemId != 0 && itemId != -1)
                        {
                            curPlaneId = itemId;
                            Continuous_RewardPlaneIconStr = ExlField_Item.GetItemRes(itemId);
                            // Passing DownLoadAssetCallback makes the icon load again once a
                            // pending download completes.
                            Continuous_RewardPlaneIcon.mainTexture = GameAssetCache.LoadTexture(Continuous_RewardPlaneIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
                            Continuous_RewardPlaneName.text = ExlField_Item.GetItemName(itemId, 0);
                            // The frame colour follows the item's quality.
                            Continuous_RewardPlaneQua.color = AirItemList.GetqualityLineIcon(ExlField_Item.GetItemQua(itemId));
                            nameStr = ExlField_Item.GetItemName(itemId, 0);
                            desStr = ExlField_Item.GetItemDes(itemId);
                        }

                        int count = (int)lineList[i].GetRowField(ExlField_DailyRecharge.Day);
                        int over = ExlField_PromotePayNew.GetOverTime(promotePay.promotePayId);
                        // 是否可领取奖励
                        if (state != (int)ReceiveState.RSAlreadyReveive)
                        {
                            // An uncollected plane reward shows the container and the plane card.
                            // A collected one hides both, unlike the item card, which stays
                            // visible.
                            ContinuousItem1.SetActive(true);
                            Continuous_RewardPlaneObj.SetActive(true);
                            if (curDay >= count)
                            {
                                Continuous_RewardPlaneBtn.enabled = true;
                                Continuous_RewardPlaneBtn.GetComponentInChildren<UISprite>().color = new Color(1, 1, 1);
                            }
                            else
                            {
                                Continuous_RewardPlaneBtn.enabled = false;
                                Continuous_RewardPlaneBtn.GetComponentInChildren<UISprite>().color = new Color(0, 0, 0);
                            }
                        }
                        else
                        {
                            ContinuousItem1.SetActive(false);
                            Continuous_RewardPlaneObj.SetActive(false);
                        }

                        long overTime = 0;
                        if (over != -1)
                        {
                            // Same end calculation and cases as the item card, writing the plane
                            // countdown.
                            overTime = long.Parse(PayAcvitityList.endDateSeconds(promotePay.beginDate)) + over * 24 * 60 * 60;
                            if (promotePay.overTime <= 0)
                            {
                                isEnd = false;
                                Game.PayMsg.Continuous_RewardPlaneTime = overTime - Game.GetServerTimeMilliseconds() / 1000;
                                Game.PayMsg.IsContinuousCD = true;
                            }
                            else if (promotePay.overTime - Game.GetServerTimeMilliseconds() / 1000 > 0)
                            {
                                isEnd = false;
                                Game.PayMsg.Continuous_RewardPlaneTime = overTime - Game.GetServerTimeMilliseconds() / 1000;
                                Game.PayMsg.IsContinuousCD = true;
                            }
                            else
                            {
                                isEnd = true;
                                Game.PayMsg.Continuous_RewardPlaneTime = 0;
                                Continuous_RewardPlaneTimeLab.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)Game.PayMsg.Continuous_RewardPlaneTime);
                                Game.PayMsg.IsContinuousCD = false;
                            }
                        }
                        if (isEnd)
                        {
                            Continuous_RewardPlaneTitle.text = string.Empty;
                        }
                        else
                        {
                            Continuous_RewardPlaneTitle.text = string.Format(ExlDataMgr.GetText(2000338), curDay + "/" + count);
                        }
                    }
                    else if (RewardType == (int)RewardTypeEunm.CARRIER_PLANE_REWARD)
                    {
                        // If the carrier id is empty, the setup block is skipped, so stars and
                        // colours stay as the previous carrier left them.
                        int quality = 0;
                        int itemId = (int)lineList[i].GetRowField(ExlField_DailyRecharge.RewardID_1);
                        // The reward item's first argument gives the carrier id. A value of 0 or
                        // -1 skips the card setup.
                        curCVId = ExlField_Item.GetItemArg1(itemId);
                        if (curCVId != 0 && curCVId != -1)
                        {
                            Continuous_RewardCVIconStr = ExlField_CVData.GetBodyRes(curCVId);
                            Continuous_RewardCVName.text = ExlField_CVData.GetName(curCVId);
                            SetCVIcon(Continuous_RewardCVIcon, Continuous_RewardCVIconStr);
                            quality = ExlField_CVData.GetQuality(curCVId);
                            // Shows one star per quality level.
                            SetStarByQualityOld(quality);
                            // Qualities 1 to 4 each set the frame, pin and base colours. Any other
                            // value keeps the previous colours.
                            if (quality == (int)EquipQuality.QUALITY_TYPES_1)
                            {
                                Continuous_RewardCVQua.gameObject.GetComponent<UISprite>().color = new Color(24f / 255f, 141f / 255f, 4f / 255f);
                                Continuous_RewardCVQua.SetPinColor(new Color(109f / 255f, 246f / 255f, 60f / 255f));
                                Continuous_RewardCVQua.SetDiColor(new Color(99f / 255f, 219f / 255f, 52f / 255f));
                            }
                            if (quality == (int)EquipQuality.QUALITY_TYPES_2)
                            {
                                Continuous_RewardCVQua.gameObject.GetComponent<UISprite>().color = new Color(16f / 255f, 97f / 255f, 173f / 255f);
                                Continuous_RewardCVQua.SetPinColor(new Color(105f / 255f, 200f / 255f, 246f / 255f));
                                Continuous_RewardCVQua.SetDiColor(new Color(15f / 255f, 146f / 255f, 1));
                            }
                            if (quality == (int)EquipQuality.QUALITY_TYPES_3)
                            {
                                Continuous_RewardCVQua.gameObject.GetComponent<UISprite>().color = new Color(137f / 255f, 31f / 255f, 130f / 255f);
                                Continuous_RewardCVQua.SetPinColor(new Color(243f / 255f, 105f / 255f, 246f / 255f));
                                Continuous_RewardCVQua.SetDiColor(new Color(1, 68f / 255f, 250f / 255f));
                            }
                            if (quality == (int)EquipQuality.QUALITY_TYPES_4)
                            {
                                Continuous_RewardCVQua.gameObject.GetComponent<UISprite>().color = new Color(212f / 255f, 75f / 255f, 0);
                                Continuous_RewardCVQua.SetPinColor(new Color(1, 142f / 255f, 0));
                                Continuous_RewardCVQua.SetDiColor(new Color(214f / 255f, 66f / 255f, 0));
                            }
                        }

                        int count = (int)lineList[i].GetRowField(ExlField_DailyRecharge.Day);
                        int over = ExlField_PromotePayNew.GetOverTime(promotePay.promotePayId);
                        // 是否可领取奖励
                        if (state != (int)ReceiveState.RSAlreadyReveive)
                        {
                            // Same show and hide rule as the plane card, applied to the carrier
                            // card.
                            ContinuousItem1.SetActive(true);
                            ContinuousCVObj.SetActive(true);
                            if (curDay >= count)
                            {
                                Continuous_RewardCVBtn.enabled = true;
                                Continuous_RewardCVBtn.GetComponentInChildren<UISprite>().color = new Color(1, 1, 1);
                            }
                            else
                            {
                                Continuous_RewardCVBtn.enabled = false;
                                Continuous_RewardCVBtn.GetComponentInChildren<UISprite>().color = new Color(0, 0, 0);
                            }
                        }
                        else
                        {
                            ContinuousItem1.SetActive(false);
                            ContinuousCVObj.SetActive(false);
                        }

                        long overTime = 0;
                        if (over != -1)
                        {
                            // Same end calculation and cases again, writing the carrier countdown.
                            overTime = long.Parse(PayAcvitityList.endDateSeconds(promotePay.beginDate)) + over * 24 * 60 * 60;
                            if (promotePay.overTime <= 0)
                            {
                                isEnd = false;
                                Game.PayMsg.Continuous_RewardCVTime = overTime - Game.GetServerTimeMilliseconds() / 1000;
                                Game.PayMsg.IsContinuousCD = true;
                            }
                            else if (promotePay.overTime - Game.GetServerTimeMilliseconds() / 1000 > 0)
                            {
                                isEnd = false;
                                Game.PayMsg.Continuous_RewardCVTime = overTime - Game.GetServerTimeMilliseconds() / 1000;
                                Game.PayMsg.IsContinuousCD = true;
                            }
                            else
                            {
                                isEnd = true;
                                Game.PayMsg.Continuous_RewardCVTime = 0;
                                Continuous_RewardCVTimeLab.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)Game.PayMsg.Continuous_RewardCVTime);
                                Game.PayMsg.IsContinuousCD = false;
                            }
                        }
                        if (isEnd)
                        {
                            Continuous_RewardCVTitle.text = string.Empty;
                        }
                        else
                        {
                            Continuous_RewardCVTitle.text = string.Format(ExlDataMgr.GetText(2000338), curDay + "/" + count);
                        }
                    }
                }
            }
            // If the last evaluated period has ended, all three countdown labels show the ended
            // text, including labels on hidden cards.
            if (isEnd)
            {
                Continuous_RewardItemTimeLab.text = ExlDataMgr.GetText(2000422);
                Continuous_RewardCVTimeLab.text = ExlDataMgr.GetText(2000422);
                Continuous_RewardPlaneTimeLab.text = ExlDataMgr.GetText(2000422);
            }
            // Lays out the rebuilt rows, then moves the scroll view back to its start.
            ContinuousPayTable.GetComponent<UITable>().Reposition();
            ContinuousPayTable.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    /// <summary>
    /// Downs the load asset callback.
    /// </summary>
    /// <param name="assetName">Asset name.</param>
    private void DownLoadAssetCallback(string assetName)
    {
        // Empty names are ignored.
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        // Only the plane icon waits on downloads here. A name that doesn't match, such as one for
        // an icon replaced since the request, is ignored.
        if (Continuous_RewardPlaneIconStr.ToLower().Equals(assetName))
        {
            Continuous_RewardPlaneIcon.mainTexture = GameAssetCache.LoadTexture(Continuous_RewardPlaneIconStr, true, true, true, true, true, null, DownLoadAssetCallback);
            return;
        }
    }

    /// <summary>
    /// Updates the time.
    /// </summary>
    /// <param name="continuousPayCDTime">Continuous pay CD time.</param>
    /// <param name="continuous_RewardItemTime">Continuous_ reward item time.</param>
    /// <param name="continuous_RewardCVTime">Continuous_ reward CV time.</param>
    /// <param name="continuous_RewardPlaneTime">Continuous_ reward plane time.</param>
    public void UpdateTime(float continuousPayCDTime = 0, float continuous_RewardItemTime = 0, float continuous_RewardCVTime = 0, float continuous_RewardPlaneTime = 0)
    {
        // Rewrites each countdown label from the seconds remaining. A value of zero or less, which
        // is the default, leaves that label untouched, so callers can refresh only some labels and
        // any ended text stays. Fractions are dropped by the int cast.
        if (continuousPayCDTime > 0)
        {
            ContinuousPayPanelTime.text = ExlDataMgr.GetText(2000341) + DateTimeExtend.ToDayHourMinuteSecondString((int)continuousPayCDTime);
        }
        if (continuous_RewardItemTime > 0)
        {
            Continuous_RewardItemTimeLab.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)continuous_RewardItemTime);
        }
        if (continuous_RewardCVTime > 0)
        {
            Continuous_RewardCVTimeLab.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)continuous_RewardCVTime);
        }
        if (continuous_RewardPlaneTime > 0)
        {
            Continuous_RewardPlaneTimeLab.text = ExlDataMgr.GetText(2699) + DateTimeExtend.ToDayHourMinuteSecondString((int)continuous_RewardPlaneTime);
        }
    }

    /// <summary>
    /// 按照老品质显示星星
    /// </summary>
    /// <param name="qualityOld"></param>
    public void SetStarByQualityOld(int qualityOld)
    {
        // Hides every pooled star, then reactivates or creates one star per quality level and
        // names them star0, star1 and so on. A quality of 0 or less shows no stars.
        int index = 0;

        if (StarGrid == null)
            return;

        SetStarsActive(false);

        for (int i = 0; i < qualityOld; ++i)
        {
            UISprite star = GetFreeStar();
            star.name = "star" + index;
            index++;
        }
        StarGrid.Reposition();
    }

    /// <summary>
    /// Loaded when GetFreeStar first needs a new star.
    /// </summary>
    private GameObject _StarPrefab;
    /// <summary>
    /// Pool of up to six star sprites under StarGrid, filled from the front.
    /// </summary>
    private UISprite[] _StarGridChilds = new UISprite[6];

    private UISprite GetFreeStar()
    {
        // Scans the pool from the front. It reuses the first hidden star, or stops at the first
        // empty slot and creates a new star for that slot.
        int needIndex = 0;
        for (int i = 0; i < _StarGridChilds.Length; i++)
        {
            needIndex = i;
            if (_StarGridChilds[i] == null)
            {
                break;
            }

            if (_StarGridChilds[i].gameObject.activeSelf == false)
            {
                _StarGridChilds[i].gameObject.SetActive(true);
                return _StarGridChilds[i];
            }
        }
        // The prefab is loaded only once and then kept.
        if (_StarPrefab == null)
        {
            UnityEngine.Object objPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVBaseStarsPrefab");

            _StarPrefab = objPrefab as GameObject;
        }

        var go = NGUITools.AddChild(StarGrid.gameObject, _StarPrefab);
        if (go == null)
        {
            return null;
        }
        UISprite sLev = go.GetComponent<UISprite>();

        if (needIndex > (_StarGridChilds.Length - 1))
        {
            return null;
        }
        _StarGridChilds[needIndex] = sLev;

        return _StarGridChilds[needIndex];
    }

    private void SetStarsActive(bool active)
    {
        // Changes only the stars whose state differs, and skips empty slots.
        for (int i = 0; i < _StarGridChilds.Length; i++)
        {
            if (_StarGridChilds[i] != null && _StarGridChilds[i].gameObject.activeSelf != active)
            {
                _StarGridChilds[i].gameObject.SetActive(active);
            }
        }
    }

    bool ChangParent = false;

    public void OnClickCVDes()
    {
        // With no carrier set, or an empty id, no window opens.
        if (curCVId <= 0)
        {
            return;
        }
        // Builds a preview carrier at level 1 with no experience and colour quality 1 for the
        // description window.
        S2CAirCraftCarrier cvData = new S2CAirCraftCarrier();
        cvData.exp = 0;
        cvData.infoId = curCVId;
        cvData.level = 1;
        cvData.colorQuality = 1;
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesOtherPanel");
        (cb as CVDesOtherPanel).Init(cvData, true);
    }

    private void OnClickPlaneIcon()
    {
        // Opens the plane info window for a level-1 copy of curPlaneId with its AirPlane config
        // row, then hides the weak guide.
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirInfoUI");
        AirInfoUI payInfo = cb as AirInfoUI;
        PBItem pbItem = new PBItem();
        PBPlaneInfo pbPlaneInfo = new PBPlaneInfo();
        pbPlaneInfo.level = 1;
        pbPlaneInfo.plane_id = curPlaneId;
        pbItem.item_id = curPlaneId;
        pbItem.plane = pbPlaneInfo;
        ExlRow line = ExlDataMgr.AirPlane.GetRowById(curPlaneId);
        payInfo.InitAirInfoState(pbItem, line, 0, false, false, false);
        payInfo.SetInfoShow();
        payInfo.setCheckDecBtn(true);
        WorldUIMain.Instance.HideWeakGuide();
    }

    public void OnClickDailyGetBtn()
    {
        // Shows the loading indicator, then requests the collect reward with the ids stored by
        // setPanelType. Both ids stay 0 until a collect row has been seen.
        LittleLoading.Open(20);
        GameSendMsg.C2SGetPromoteReward(dailyGetPromoteId, dailyGetRewardId);
    }

    int dailyGetPromoteId;
    int dailyGetRewardId;

    public void resetPanel()
    {
        // Hides the panel and every existing row before Init rebuilds it.
        this.gameObject.SetActive(false);
        for (int i = 0; i < ContinuousPayTable.transform.childCount; i++)
        {
            ContinuousPayTable.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
