/*
 * Shows one purchasable item from the Pay table and runs its buy flow. InitItemList fills in the
 * price, gold amount, hot mark and daily purchase limit. It then picks a timed rebate bonus, a
 * first-purchase bonus or the plain display, taking counts from the store product or, in test buy
 * mode, from SdkforWin.testGetItem. Btn_Pay disables the button and asks the server to check the
 * purchase; S2CPayCheck then hands the product id to SdkforWin. The three Game events are hooked
 * only while the object is enabled, and a charge update reruns InitItemList with the payID from
 * its last call.
 */
using UnityEngine;
using System;

public class payInfo : MonoBehaviour
{

	public UILabel moneyCount_Label;
    public GameObject moneyCountLabBg;
    public UILabel payForMoney;
    public UITexture IconSpr;
    public UILabel moreMoney;
    public GameObject moreMoneyObj;
    public UITexture moreMoneyBgTexture;
    public UILabel LimitTimeLab;
    public UILabel xiangou;
    public GameObject remai;
    public UIButton button;
    //产品ID
    public string proID;

    private string timeStr;
    /// <summary>
    /// Seconds left on the rebate bonus timer shown in LimitTimeLab; counted down while bol is
    /// true.
    /// </summary>
    public double times;
    /// <summary>
    /// True while the rebate timer runs; cleared when it ends, when the bonus limit is reached and
    /// on each refresh.
    /// </summary>
    public bool bol = false;
    public UIDragScrollView DragScrollView;
    /// <summary>
    /// Pay group of the current row, used to match rebate entries.
    /// </summary>
    private int _curPayGroupid;
    private string moreMoneyStr;
	/// <summary>
	/// Row id from the last InitItemList call; used by refreshes, by the pay check request and to
	/// filter its reply.
	/// </summary>
	private int payID = 0;
    public GameObject topImg;

    /// <summary>
    /// Path of the bonus background being loaded, compared against finished downloads in
    /// DownLoadAssetCallback.
    /// </summary>
    string bgPath = string.Empty;

    /// <summary>
    /// Purchase click cooldown: the button stays disabled until delatTime runs out in Update or a
    /// refresh clears it.
    /// </summary>
    private bool isClickBuy = false;
    private float delatTime;

    /// <summary>
    /// Multiplier for the alliance gift row id in GetAllianceByGifts.
    /// </summary>
    private int index = 18;
    /// <summary>
    /// Paired with OnDisable, so a disabled cell stops reacting to charge updates, pay checks and
    /// rebate goods.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.S2CchargeUpdateAfterEvent += updateInfo;
        Singleton<Game>.Instance.S2CPayCheckEvent += S2CPayCheck;
        Singleton<Game>.Instance.OnPayRebateGoodsEvt += S2CPayRebateGoods; 
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CchargeUpdateAfterEvent -= updateInfo;
        Singleton<Game>.Instance.S2CPayCheckEvent -= S2CPayCheck;
        Singleton<Game>.Instance.OnPayRebateGoodsEvt -= S2CPayRebateGoods;
    }

    void Update()
    {
        if (bol == true)
        {
            // The timer text and the stop check use the truncated whole seconds. When they reach
            // 0, the timer stops and timeOver restores the plain gold label.
            times -= RealTime.deltaTime;
            timeStr = DateTimeExtend.ToSmartTimeFormatString((int)times);
            LimitTimeLab.text = "(" + timeStr + ")";
            if ((int)times <= 0)
            {
                bol = false;
                timeOver();
            }
        }
        if (isClickBuy)
        {
            // The button comes back after the cooldown even if the server never replies.
            delatTime -= RealTime.deltaTime;
            if (delatTime <= 0)
            {
                isClickBuy = false;
                button.isEnabled = true;
            }
        }
    }

    /// <summary>
    /// Charge update handler: clears the bonus timer, labels and click cooldown, then rebuilds the
    /// cell for the same payID.
    /// </summary>
    public void updateInfo()
    {

        bol = false;
        xiangou.gameObject.SetActive(false);
        moreMoney.gameObject.SetActive(false);
        LimitTimeLab.gameObject.SetActive(false);
        moneyCountLabBg.gameObject.SetActive(true);
        moreMoneyObj.gameObject.SetActive(false);
        delatTime = 0;
        isClickBuy = false;
        
        GameDebug.Log("=======PayInfo updateinfo InitItemList=======");
        InitItemList(payID);

    }

    public void InitItemList(int payId)
    {
        GameDebug.Log("-------------payId : " + payId);
        payID = payId;
        // An unknown id leaves the cell as it was, apart from storing payID.
        ExlRow itemInfoRow = ExlDataMgr.Pay.GetRowById(payId);
        if (itemInfoRow != null)
        {
            GameDebug.Log("ExlDataMgr.Pay. Goods_ID==" + itemInfoRow.GetRowField(ExlField_Pay.Goods_ID));
            // Store product for this goods id; when it is null, price and counts come from the
            // table and test data instead.
            this.payItemInfo = Game.PayMsg.getProductItem(itemInfoRow.GetRowField(ExlField_Pay.Goods_ID).ToString());
            _curPayGroupid = (int)itemInfoRow.GetRowField(ExlField_Pay.PayGroupID);
            IconSpr.mainTexture = GameAssetCache.LoadTexture(ExlField_Pay.Get_Res(payId));

            // A Hot column equal to 1 shows the remai marker.
            if ("1" == itemInfoRow.GetRowField(ExlField_Pay.Hot).ToString())
            {
                remai.gameObject.SetActive(true);
            }
            else
            {
                remai.gameObject.SetActive(false);
            }
            string priceStr = string.Empty;
GameDebug.Log("payItemInfo==" + payItemInfo);
            //脚本测试模式
            if (payItemInfo != null)
            {
                priceStr = payItemInfo.GetFormat_Price();
            }
            else
            {
                priceStr = itemInfoRow.GetRowField(ExlField_Pay.Pay).ToString();
            }
            payForMoney.text = priceStr;
            // Gold amount from Getgold, formatted by GameCoinUtil with a G suffix.
            int vipStone = (int)itemInfoRow.GetRowField(ExlField_Pay.Getgold);
            moneyCount_Label.text = GameCoinUtil.ToQianFenHaoString(vipStone) + " G";
            proID = itemInfoRow.GetRowField(ExlField_Pay.Goods_ID).ToString();

            #region 默认限购 活动没有开始的时候
            // Baseline state: no bonus, no timer, no limit text and the button enabled; later
            // branches switch on only what applies.
            moreMoney.gameObject.SetActive(false);
            LimitTimeLab.gameObject.SetActive(false);
            moneyCountLabBg.gameObject.SetActive(true);
            moreMoneyObj.gameObject.SetActive(false);
            xiangou.gameObject.SetActive(false);
            topImg.SetActive(false);

            button.isEnabled = true;

            // Daily limit check, done only when Limit is positive. If today's count reaches Limit,
            // the button is disabled and topImg shown; otherwise the daily-limit text appears. For
            // example, Limit 3 with 3 purchases today blocks buying.
            GameDebug.Log("proID==" + proID + ", everyday limit== " + (int)itemInfoRow.GetRowField(ExlField_Pay.Limit));
            // 限购部分
            if ((int)itemInfoRow.GetRowField(ExlField_Pay.Limit) > 0)
            {
                moreMoney.gameObject.SetActive(false);
                LimitTimeLab.gameObject.SetActive(false);
                moneyCountLabBg.gameObject.SetActive(true);
                moreMoneyObj.gameObject.SetActive(false);

                if (payItemInfo != null)
                {
                    int xianGoucount = payItemInfo.GetDayCount();
                    GameDebug.Log("this.payItemInfo != null , GetDayCount===" + xianGoucount);
                    if (xianGoucount >= (int)itemInfoRow.GetRowField(ExlField_Pay.Limit))
                    {
                        button.isEnabled = false;
                        topImg.SetActive(true);
                    }
                    else
                    {
                        xiangou.gameObject.SetActive(true);
                        xiangou.text = ExlDataMgr.GetText(2000076);//每日限购
                    }
                }
                else
                {
                    // Without a store product, today's count comes from test data arg3; missing
                    // test data counts as below the limit.
                    net_pb.PBArg3 temp = SdkforWin.testGetItem(payId);
                    GameDebug.Log("this.payItemInfo == null ,SdkforWin.testGetItem count===" + (temp != null ? temp.arg3 : 0));
                    if (temp != null && temp.arg3 >= (int)itemInfoRow.GetRowField(ExlField_Pay.Limit))
                    {
                        topImg.SetActive(true);
                        button.isEnabled = false;
                    }
                    else
                    {
                        xiangou.gameObject.SetActive(true);
                        xiangou.text = ExlDataMgr.GetText(2000076);//每日限购
                    }
                }

            }
            #endregion

            // Bonus section, using store data outside test buy mode when a product exists and test
            // data otherwise, with the same rules. Items bought at least once may get a rebate.
            // Items never bought show a positive Bouns_f first-purchase bonus. Anything else falls
            // back to the plain gold label.
            if(!SdkforWin.isTestBuy && payItemInfo != null)
            {
                if (payItemInfo.GetAllCount() >= 1)
                {
                    // When a rebate exists for the group, the method returns here whether or not
                    // the rebate window is open; a closed window keeps the plain label.
                    if (checkPayRebate())
                    {
                        var info = Game.PayMsg.PayRebateList;
                        if (info == null)
                        {
                            return;
                        }
                        var p = getPayRebate(_curPayGroupid);
                        var isOpenServer = Singleton<Game>.Instance.CheckServerId(ExlField_RebateData.GetServerId(info.eventId));
                        int count = p.bouns;
                        moreMoney.gameObject.SetActive(false);
                        LimitTimeLab.gameObject.SetActive(false);
                        moneyCountLabBg.gameObject.SetActive(true);
                        moreMoneyObj.gameObject.SetActive(false);
                        moreMoneyStr = GameCoinUtil.ToQianFenHaoString(count);
                        long startTime = long.Parse(PayAcvitityList.xDateSeconds());
                        long endTime = long.Parse(PayAcvitityList.endDateSeconds(ExlField_RebateData.GetDate(info.eventId)));
                        var overTime = ExlField_RebateData.GetOverTime(info.eventId);
                        // The rebate window extends the event end date by overTime days. Example:
                        // endTime 1000 and overTime 2 give realEndTime 1000 + 172800 = 173800. A
                        // value of 2000 from xDateSeconds lies inside, leaving 171800 seconds on
                        // the timer.
                        long realEndTime = endTime + overTime * 86400;
                        
                        // Shown only strictly after endTime, up to and including realEndTime, and
                        // only when the event's server id passes CheckServerId.
                        if (startTime > endTime && startTime <= realEndTime && isOpenServer)
                        {
                            bol = true;
                            times = realEndTime - startTime;
                            moreMoney.gameObject.SetActive(true);
                            moreMoney.text = "+" + moreMoneyStr;
                            LimitTimeLab.gameObject.SetActive(true);
                            moneyCountLabBg.gameObject.SetActive(false);
                            moreMoneyObj.gameObject.SetActive(true);
                            bgPath = "Textures/NewCommonIcons/HD_chongzhi_1";
                            // DownLoadAssetCallback loads this path again when an asset with the
                            // same name reports it has finished.
                            moreMoneyBgTexture.mainTexture = GameAssetCache.LoadTexture(bgPath, true, true, true, true, true, null, DownLoadAssetCallback);
                            // The limit text comes from the rebate entry, comparing payNum against
                            // bounsLimit.
                            setLimitCount(p.payNum, p.bounsLimit);
                        }
                        return;
                    }
                }
                else if ((int)itemInfoRow.GetRowField(ExlField_Pay.Bouns_f) > 0)
                {
                    // First-purchase bonus from Bouns_f replaces the gold label with a plus amount
                    // and text 2000075, with no timer.
                    bol = false;
                    int count = (int)itemInfoRow.GetRowField(ExlField_Pay.Bouns_f);
                    moreMoney.gameObject.SetActive(true);
                    LimitTimeLab.gameObject.SetActive(false);
                    moreMoneyObj.gameObject.SetActive(true);
                    bgPath = "Textures/NewCommonIcons/HD_chongzhi_2";
                    moreMoneyBgTexture.mainTexture = GameAssetCache.LoadTexture(bgPath, true, true, true, true, true, null, DownLoadAssetCallback);
                    moneyCountLabBg.gameObject.SetActive(false);
                    moreMoney.text = "+" + GameCoinUtil.ToQianFenHaoString(count);
                    xiangou.gameObject.SetActive(true);
                    xiangou.text = ExlDataMgr.GetText(2000075);
                    return;
                }
                bol = false;
                moreMoney.gameObject.SetActive(false);
                LimitTimeLab.gameObject.SetActive(false);
                moreMoneyObj.gameObject.SetActive(false);
                moneyCountLabBg.gameObject.SetActive(true);
            }
            else   //脚本 测试购买 返利部分
            {
                // Test buy path: arg2 of the test item takes the place that GetAllCount has in the
                // store branch.
                var tempPayInfo = SdkforWin.testGetItem(payId);
                if (tempPayInfo != null && tempPayInfo.arg2 >= 1)
                {
                    if (checkPayRebate())
                    {
                        var info = Game.PayMsg.PayRebateList;
                        if (info == null)
                        {
                            return;
                        }
                        var p = getPayRebate(_curPayGroupid);
                        var isOpenServer = Singleton<Game>.Instance.CheckServerId(ExlField_RebateData.GetServerId(info.eventId));
                        int count = p.bouns;
                        moreMoney.gameObject.SetActive(false);
                        LimitTimeLab.gameObject.SetActive(false);
                        moneyCountLabBg.gameObject.SetActive(true);
                        moreMoneyObj.gameObject.SetActive(false);
                        moreMoneyStr = GameCoinUtil.ToQianFenHaoString(count);
                        long startTime = long.Parse(PayAcvitityList.xDateSeconds());
                        long endTime = long.Parse(PayAcvitityList.endDateSeconds(ExlField_RebateData.GetDate(info.eventId)));
                        var overTime = ExlField_RebateData.GetOverTime(info.eventId);
                        long realEndTime = endTime + overTime * 86400;
                        if (startTime > endTime && startTime <= realEndTime && isOpenServer)
                        {
                            bol = true;
                            times = realEndTime - startTime;
                            moreMoney.gameObject.SetActive(true);
                            moreMoney.text = "+" + moreMoneyStr;
                            LimitTimeLab.gameObject.SetActive(true);
                            moneyCountLabBg.gameObject.SetActive(false);
                            moreMoneyObj.gameObject.SetActive(true);
                            // Textures in this branch load without a download callback, unlike the
                            // store branch.
                            moreMoneyBgTexture.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/HD_chongzhi_1");
                            setLimitCount(p.payNum, p.bounsLimit);
                        }
                        return;
                    }
                }
                else if ((int)itemInfoRow.GetRowField(ExlField_Pay.Bouns_f) > 0)
                {
                    bol = false;
                    int count = (int)itemInfoRow.GetRowField(ExlField_Pay.Bouns_f);
                    moreMoney.gameObject.SetActive(true);
                    LimitTimeLab.gameObject.SetActive(false);
                    moreMoneyObj.gameObject.SetActive(true);
                    moreMoneyBgTexture.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/HD_chongzhi_2");
                    moneyCountLabBg.gameObject.SetActive(false);
                    moreMoney.text = "+" + GameCoinUtil.ToQianFenHaoString(count);
                    xiangou.gameObject.SetActive(true);
                    xiangou.text = ExlDataMgr.GetText(2000075);
                    return;
                }
                bol = false;
                moreMoney.gameObject.SetActive(false);
                LimitTimeLab.gameObject.SetActive(false);
                moreMoneyObj.gameObject.SetActive(false);
                moneyCountLabBg.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Runs when a download finishes. The case-insensitive name match limits it to the current
    /// bonus background, and the isPlaying and null checks skip the reload when the game is not
    /// running or the texture widget is gone.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
            return;

        if (bgPath.ToLower() == assetName.ToLower())
        {
            if (Application.isPlaying && moreMoneyBgTexture != null)
                moreMoneyBgTexture.mainTexture = GameAssetCache.LoadTexture(bgPath, true, true, true, true, true, null, DownLoadAssetCallback); 
        }
    }
    // 设置一段不满足条件的文字
    private void setLimitCount(int curCount, int maxCount)
    {
        // Reaching the rebate limit drops the bonus display and stops the timer. Below it, text
        // 2001031 is formatted with maxCount and followed by progress; payNum 1 with bounsLimit 3
        // appends (1/3).
        if (curCount >= maxCount)
        {
            bol = false;
            moreMoney.gameObject.SetActive(false);
            LimitTimeLab.gameObject.SetActive(false);
            moreMoneyObj.gameObject.SetActive(false);
            moneyCountLabBg.gameObject.SetActive(true);
            xiangou.gameObject.SetActive(false);
        }
        else
        {
            xiangou.gameObject.SetActive(true);
            xiangou.text = string.Format(ExlDataMgr.GetText(2001031),maxCount)+"(" + curCount + "/" + maxCount + ")";
        }
    }

    // 检查是否满足返利条件
    private bool checkPayRebate()
    {
        // True when an entry for the current pay group has a positive bouns. Entries with zero or
        // less are skipped, so a group that has only such entries yields false.
        if (Game.PayMsg.PayRebateList == null || Game.PayMsg.PayRebateList.payRebates.Count == 0)
        {
            return false;
        }
        for (int i = 0; i < Game.PayMsg.PayRebateList.payRebates.Count; i++)
        {
            if (Game.PayMsg.PayRebateList.payRebates[i].payGroup == _curPayGroupid)
            {
                if (Game.PayMsg.PayRebateList.payRebates[i].bouns <= 0)
                {
                    continue;
                }
                return true;
            }
        }
        return false;
    }

    // 如果不满足条件 一直为null
    private net_pb.S2CPayRebateInfo getPayRebate(int groupId)
    {
        // Returns the first entry for the group, whatever its bouns, or null when the list is
        // missing, empty or has no match.
        if (Game.PayMsg.PayRebateList == null || Game.PayMsg.PayRebateList.payRebates.Count == 0)
        {
            return null;
        }
        for (int i = 0; i < Game.PayMsg.PayRebateList.payRebates.Count; i++)
        {
            if (Game.PayMsg.PayRebateList.payRebates[i].payGroup == groupId)
            {
                return Game.PayMsg.PayRebateList.payRebates[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Runs when the rebate timer ends: hides the bonus amount and background and brings back the
    /// gold label, leaving LimitTimeLab as it is.
    /// </summary>
    public void timeOver()
    {
        moreMoney.gameObject.SetActive(false);
        moreMoneyObj.gameObject.SetActive(false);
        moneyCountLabBg.gameObject.SetActive(true);
    }

    /// <summary>
    /// 更新联盟礼包数据
    /// </summary>
    /// <param name="payID"></param>
    private void GetAllianceByGifts(int payID)
    {
        // The row id is payID times index; payID 5 reads row 90.
        ExlRow row = ExlDataMgr.AllianceGift.GetRowById(payID * index);
        if (row != null)
        {
        }
    }

    /// <summary>
    /// Guards against repeat clicks. The button stays disabled for 40 seconds unless a refresh
    /// re-enables it sooner, and the loading overlay opened here is closed by the pay check reply.
    /// </summary>
    public void Btn_Pay()
    {
        delatTime = 40f;
        isClickBuy = true;
        button.isEnabled = false;
        LittleLoading.Open(20f);
        GameSendMsg.SendC2SPayCheck(payID);
    }

    /// <summary>
    /// Every enabled cell gets this reply and closes the loading overlay, but only the cell whose
    /// payID matches the key goes on. Value 1 shows message -10017 and stops. Any other value
    /// starts the purchase through SdkforWin, using the store product id or the table goods id when
    /// there is no store product.
    /// </summary>
    private void S2CPayCheck(net_pb.PBIntKeyValue info)
    {
        LittleLoading.Close();
        if (info == null)
        {
            return;
        }

        if (info.key == this.payID)
        {
            if (info.value == 1)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10017,false);
                return;
            }

            if (this.payItemInfo != null)
            {
                SdkforWin.ThroughArgs(payItemInfo.GetProductID());
            }
            else
            {
                SdkforWin.ThroughArgs(proID);
            }
        }
    }

    /// <summary>
    /// Store product for this row, set by InitItemList; when it is null, pricing, counts and the
    /// purchase id come from the table or test data.
    /// </summary>
    public Product_Pay payItemInfo = null;

    private void S2CPayRebateGoods(net_pb.S2CPayRebateGoods goods)
    {
        if (goods.goodsInfo.payGroup != this._curPayGroupid)
        {
            return;
        }
    }
}
