/*
 * Fills one carrier entry of a list from a table row and keeps it in step with server events. Init
 * shows the name, model, stars, quality colours and piece progress, then branches on the row's
 * Button and BuyWay columns. The branch decides which panel is visible: claim by base level, gold
 * purchase, paid purchase or a holiday gift pack. CanReveice, BuyCVForMoney and CanPayBuy then set
 * the state of that panel's buttons. While the component is enabled it listens for server claim
 * and receive events. SetPromotion reuses Init for the carrier named in a sale reward, then
 * switches to the sale panel and starts a countdown coroutine.
 */
using UnityEngine;
using System.Collections;
using System;

public class CVResearchList :MonoBehaviour {
    public UITexture CVHeadBG;
    /// <summary>
    /// Body resource id read from the BodyRes column; Init passes it to the model helper to build
    /// or refresh the shown model.
    /// </summary>
    private String CVHeadTextureStr;
    public UILabel CVNameLabel;
    public UISprite CVPinZhiSpr;

    public UnityEngine.GameObject Startbg;

    /// <summary>
    /// Receives the pin and bottom colours that SetQualityNew picks for a quality level.
    /// </summary>
    public CVSortSpColor cvResearchBgColor;

    /// <summary>
    /// The base and Yun quality sprites get their colours in SetQualityNew. Each one is
    /// null-checked there, so any may be left unassigned.
    /// </summary>
    public UISprite CVPinZhiBg;
    public UISprite CVPinZhiBgYun;
    public UISprite CVPinZhiBgXiao1;
    public UISprite CVPinZhiBgXiao2;

    public GameObject GetBuyObj;

    public UILabel RequireLabel;
    public UIButton GetBtn;
    public UILabel GetBtnLabel;
    public UILabel HaveGetBtnLabel;

    public GameObject OnlyBuyObj;

    public UIButton PayButBtn;
    public UILabel PayBuyBtnLabel;
    public UILabel HavePayBtnLabel;

    /// <summary>
    /// Shows owned pieces divided by needed pieces as a float. For example, 3 of 10 gives 0.3, and
    /// Refresh pins it to 1 once the count is reached.
    /// </summary>
    public UISlider PatchNumSlider;
    public UILabel CurPatchNumLabel;

    public GameObject ResearchEffectParent;

    public GameObject SaleBuyObj;
    public GameObject PriceObj;
    public GameObject DiscountObj;
    public UILabel OldCost;
    public UILabel NowCost;
    public UILabel Price;
    public UISprite[] CostTypeSpr;
    public GameObject GuideTarget;

    public GameObject PromotionObj;
    public UILabel PromotionCountDown;

    public GameObject GooseObj1;
    public GameObject GooseObj2;
    public GameObject GooseObj3;

    public CVBasicInfoUI BasicInfoUI;

    /// <summary>
    /// Loaded on first use by GetResearchEffect and kept for later instances.
    /// </summary>
    private GameObject ResearchEffectPrefab;
    /// <summary>
    /// Cached effect instance, so GetResearchEffect creates the effect at most once per component.
    /// </summary>
    private UISpriteAnimation _UIResearchEffect;

    /// <summary>
    /// Owned piece count for this carrier. Init resets it to 0 and Refresh copies it from
    /// CVMgr.CVPieceList.
    /// </summary>
    private int curPatchNum = 0;

    /// <summary>
    /// Stays -1 until Init reads the CVImageID column. OnClick2 refuses to send anything while it
    /// is -1 or 0.
    /// </summary>
    private int _CVInfoId = -1;
    private string cvName;
    private int _CVNeedPieceId;
    /// <summary>
    /// Pieces needed, taken from the CVPieceNum column. It is the denominator of the slider and the
    /// right side of the "x / y" label.
    /// </summary>
    private int _CVNeedPieceNum;
    private string detailStr;
    private Texture bannerTexture;


    /// <summary>
    /// Set by UpdateCVPBState. When it is false, the name label is drawn in Gray.
    /// </summary>
    private bool isShow = true;

    /// <summary>
    /// Copied from CVMgr in CanReveice. It counts how many copies have been claimed already.
    /// </summary>
    private int readyGetCount = 0;
    /// <summary>
    /// Read from the GetNum column. Claiming stays possible while canGetCount - readyGetCount is
    /// above zero.
    /// </summary>
    private int canGetCount = 0;

    /// <summary>
    /// Gold price from the table, used by the gold-buy button, its label and the affordability
    /// check in OnClickBuyBtn.
    /// </summary>
    private int GoldCost = 0;

    /// <summary>
    /// OnClick2 reads this to decide whether an exchange request may be sent. GetCV and Refresh
    /// (once enough pieces are owned) set it. Init's Button 0 branch and a sent exchange clear it.
    /// </summary>
    private bool isGetThis = false;

    public GameObject CVHeadObj;
    
    /// <summary>
    /// Created once under CVHeadObj. Later Inits only refresh the model it holds.
    /// </summary>
    private CreateModelHelper _modelHelper;

    private float CountDown = 0;
    private bool StartCountDown = false;
    /// <summary>
    /// Store product used for paid purchases. Init, its gift-pack and paid branches, and
    /// InitPromotion each replace it, so the last one assigned wins. OnClickPayBuyBtn falls back to
    /// the row's goods column when it is null.
    /// </summary>
    private Product_Pay payItemInfo;

    //----------礼包末Y--20160322---------
    string GetNeedBaseLv = string.Empty;

    public GameObject BuyCVButton;
    public UILabel BuyNeedMoneyLab;
    /// <summary>
    /// BuyWay column value. 1 means gold, 2 means paid purchase and 6 means a holiday gift pack.
    /// Other values only change what Init does through its Button test.
    /// </summary>
    private int buyWay = 0;

    private Color Gray = new Color(150f / 255f, 150f / 255f, 150f / 255f);

    /// <summary>
    /// Subscribes while enabled, paired with OnDisable. This keeps disabled entries from reacting
    /// to events on the game singleton.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.S2CGetCVEvent += GetCV;
        Singleton<Game>.Instance.S2CCVReveiceEvent += CanReveice;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CGetCVEvent -= GetCV;
        Singleton<Game>.Instance.S2CCVReveiceEvent -= CanReveice;
    }

    /// <summary>
    /// Sets the exchange flag without reading the message, so any receive event enables OnClick2
    /// for this entry.
    /// </summary>
    void GetCV(net_pb.S2CAirCraftCarrier newinfo)
    {
        isGetThis = true;
    }

    /// <summary>
    /// Chooses the route in OnClickPayBuyBtn. Promotion goes to the store sale, HolidayPromotion
    /// opens the gift-pack window, and with neither set the product is paid directly.
    /// </summary>
    private bool Promotion = false;
    private bool HolidayPromotion = false;

    bool _isBaseUI = false;

    /// <summary>
    /// Sale row id stored by SetPromotion. InitPromotion does nothing while it is 0 or -1.
    /// </summary>
    private int SaleItemID = 0;
    private int curCurrency = 0;
    /// <summary>
    /// Pay reward found for the sale goods id. It supplies the carrier shown and the pay and
    /// payShould strings used for the prices.
    /// </summary>
    private net_pb.S2CPayReward salePromotion;
    private int thisPayID = 0;

    ExlRow _line;
    /// <summary>
    /// Can be called again on the same entry, and SetPromotion does so. It first resets the pay
    /// button, the piece count and the holiday flag, so nothing from the previous row carries over.
    /// </summary>
    public void Init(ExlRow line, bool isBaseUI = false)
    {
        // OnClickPayBuyBtn disables the pay button after each press. Only the next Init turns it
        // back on.
        PayButBtn.enabled = true;
        _isBaseUI = isBaseUI;
        curPatchNum = 0;
        HolidayPromotion = false;
        if (line != null)
        {
            _line = line;
            // Picks the goods-id column by client channel. iOS uses Goods_ID_IOS and UC keeps
            // Goods_ID. Any other channel looks up a column named from channel and platform, for
            // example "ClientChannel_3_2" for channel 3 on platform 2.
            int id = ExlField_CVData.Goods_ID;
            if (GamePlayerConfig.ClientChannel == (int)EMPLAYER_CLIENT_CHANNEL.IOS)
            {
                id = ExlField_CVData.Goods_ID_IOS;
            }
            else if (GamePlayerConfig.ClientChannel == (int)EMPLAYER_CLIENT_CHANNEL.UC)
            {
                id = ExlField_CVData.Goods_ID;
            }
            else
            {
                ExlDataMgr.CVData.GetFieldByName("ClientChannel_" + GamePlayerConfig.ClientChannel + "_" + GamePlayerConfig.Platform, out id);
            }

            GameDebug.Log("CVResourchList.Init fieldId : " + id + "    id : " + line.GetRowField(ExlField_CVData.CVImageID).ToString());

            // First guess at the product. The gift-pack and paid branches below replace it with a
            // lookup by the carrier's pay id.
            payItemInfo = Game.PayMsg.getProductItem(line.GetRowField(id).ToString());
            // int.Parse throws if one of these columns is not a plain integer, and Init stops at
            // that point.
            _CVInfoId = int.Parse(line.GetRowField(ExlField_CVData.CVImageID).ToString());
            _CVNeedPieceId = int.Parse(line.GetRowField(ExlField_CVData.CVPieceID).ToString());
            _CVNeedPieceNum = int.Parse(line.GetRowField(ExlField_CVData.CVPieceNum).ToString());
            CVHeadTextureStr = line.GetRowField(ExlField_CVData.BodyRes).ToString();


            setShipShowModel(CVHeadTextureStr);

            cvName = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.CVName).ToString());
            CVNameLabel.text = cvName;
            // Only the base UI greys out hidden carriers and forces the star grid on.
            if(isBaseUI)
            {
                UpdateCVPBState(_CVInfoId);
            }
            // Stars come from the CVQuality_New column, but the colour set is always quality 1.
            BasicInfoUI.SetStarByQualityOld((int)line.GetRowField(ExlField_CVData.CVQuality_New));
            SetQualityNew(1);
            detailStr = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.CVDescription).ToString());

            // curPatchNum was just reset, so the entry starts at an empty slider and "0 / N" until
            // Refresh runs.
            PatchNumSlider.value = curPatchNum * 1.0f / (_CVNeedPieceNum * 1.0f);
            CurPatchNumLabel.text = (curPatchNum + " / " + _CVNeedPieceNum).ToString();
            CurPatchNumLabel.color = new Color(205f/255f, 240f/255f, 1f);

            buyWay = int.Parse(line.GetRowField(ExlField_CVData.BuyWay).ToString());
            canGetCount = int.Parse(line.GetRowField(ExlField_CVData.GetNum).ToString());

            // Button 1 selects gift-pack handling, and Button 0 selects gold or paid purchase. Any
            // other value leaves all panels as the previous Init or the prefab set them.
            int Button = int.Parse(line.GetRowField(ExlField_CVData.Button).ToString());

            if (BuyCVButton != null)
            {
                BuyCVButton.SetActive(false);
            }


            if (Button == 1)
            {
                //禮包
                if (buyWay == 6)
                {
                    HolidayPromotion = true;
                    RequireLabel.gameObject.SetActive(false);
                    SetVisable(SaleBuyObj, false);
                    GetBuyObj.SetActive(false);
                    OnlyBuyObj.SetActive(true);

                    // The product comes from the carrier's pay id, not from the channel column
                    // chosen above.
                    payItemInfo = Game.PayMsg.getProductItem(ExlField_CVData.GetPayIDbyCVID(_CVInfoId));

                    if (payItemInfo != null)
                    {
                        var info = Game.PayMsg.GetPayRewardByGoodsIdSingle(payItemInfo.GetProductID());
                        // Server time is converted to seconds so it can be compared with the
                        // seconds from PayAcvitityList.endDateSeconds.
                        int nowTime = (int)(Game.GetServerTimeMilliseconds() / 1000);

                        long CloseTime = 0;
                        long OverTime = 0;

                        if (info != null)
                        {
                            // An empty Show_time or "0" leaves CloseTime at 0, so only the reward
                            // end time limits the window.
                            string shopOpTime = line.GetRowField(ExlField_CVData.Show_time).ToString();

                            if (!string.IsNullOrEmpty(shopOpTime) && shopOpTime != "0")
                            {
                                CloseTime = long.Parse(PayAcvitityList.endDateSeconds(shopOpTime));
                            }
                            OverTime = long.Parse(PayAcvitityList.endDateSeconds(info.rewardTs));

                            // The price button stays only inside the window [CloseTime, OverTime)
                            // and only when the carrier is not owned. For example, CloseTime 1000,
                            // OverTime 5000 and now 3000 shows the price, while now 5000 falls to
                            // the text label.
                            if (nowTime >= CloseTime && nowTime < OverTime && !checkCVHave(_CVInfoId))
                            {
                                PayBuyBtnLabel.text = payItemInfo.GetFormat_Price();
                            }
                            else
                            {
                                // Outside the window, the buy panel is swapped for the row's
                                // text_1 message. The same swap is used when there is no reward or
                                // no product, and for gift rows whose BuyWay is not 6.
                                RequireLabel.gameObject.SetActive(false);
                                GetBuyObj.SetActive(true);
                                GetBtn.gameObject.SetActive(false);
                                OnlyBuyObj.SetActive(false);
                                HaveGetBtnLabel.gameObject.SetActive(true);
                                HaveGetBtnLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.text_1).ToString());
                            }
                        }
                        else
                        {
                            RequireLabel.gameObject.SetActive(false);
                            GetBuyObj.SetActive(true);
                            GetBtn.gameObject.SetActive(false);
                            OnlyBuyObj.SetActive(false);
                            HaveGetBtnLabel.gameObject.SetActive(true);
                            HaveGetBtnLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.text_1).ToString());
                        }
                    }
                    else
                    {
                        RequireLabel.gameObject.SetActive(false);
                        GetBuyObj.SetActive(true);
                        GetBtn.gameObject.SetActive(false);
                        OnlyBuyObj.SetActive(false);
                        HaveGetBtnLabel.gameObject.SetActive(true);
                        HaveGetBtnLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.text_1).ToString());
                    }

                    // Uses the default buyway 0, so owning one copy already hides the pay button.
                    CanPayBuy(_CVInfoId);
                }
                else
                {
                    RequireLabel.gameObject.SetActive(false);
                    GetBuyObj.SetActive(true);
                    GetBtn.gameObject.SetActive(false);
                    OnlyBuyObj.SetActive(false);
                    HaveGetBtnLabel.gameObject.SetActive(true);
                    HaveGetBtnLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_CVData.text_1).ToString());
                }
            }
            else if (Button == 0)
            {
                if (buyWay == 1)
                {
                    //金錢獲得
                    GoldCost = ExlField_CVData.GetReceiveCVPriceGold(_CVInfoId);

                    // Runs before BuyCVForMoney because it loads readyGetCount, which that method
                    // compares with canGetCount.
                    CanReveice(_CVInfoId);
                    
                    SetVisable(SaleBuyObj, false);
                    GetBuyObj.SetActive(true);
                    OnlyBuyObj.SetActive(false);

                    BuyCVForMoney();
                }
                else if (buyWay == 2)
                {
                    //砖石购买
                    RequireLabel.gameObject.SetActive(false);
                    SetVisable(SaleBuyObj, false);
                    GetBuyObj.SetActive(false);
                    OnlyBuyObj.SetActive(true);

                    // As with gift packs, the product is looked up by pay id. If none is found,
                    // the table's price text is shown instead of a store-formatted price.
                    payItemInfo = Game.PayMsg.getProductItem(ExlField_CVData.GetPayIDbyCVID(_CVInfoId));

                    if (payItemInfo != null)
                    {
                        PayBuyBtnLabel.text = payItemInfo.GetFormat_Price();
                    }
                    else
                    {
                        PayBuyBtnLabel.text = ExlField_CVData.GetReceiveCVPrice(_CVInfoId);
                    }

                    // Passing buyWay 2 lets CanPayBuy count every owned copy and apply the table's
                    // purchase limit.
                    CanPayBuy(_CVInfoId,buyWay);
                }

                isGetThis = false;
            }
        }
    }

    private void UpdateCVPBState(int cvInfoId)
    {
        // Carriers count as shown unless the CVAndAirShield module switch is open, and only then
        // is CVMgr asked.
        isShow = true;
        if(Game.FunctionMgr.IsOpenModule(FunctionSwitchType.CVAndAirShield))
        {
            isShow = Game.CVMgr.IsShowCv(cvInfoId);
        }
       
        if (isShow)
        {
            CVNameLabel.color = Color.white;
        }
        else
        {
            CVNameLabel.color = Gray;
        }
        // Falls back to the first CVBasicInfoUI in the children, inactive ones included, when none
        // was assigned in the inspector.
        if(BasicInfoUI == null)
        {
            BasicInfoUI = GetComponentInChildren<CVBasicInfoUI>(true);
        }
        if(BasicInfoUI != null)
        {
            if (BasicInfoUI.StarGrid && BasicInfoUI.StarGrid != null)
            {
                BasicInfoUI.StarGrid.gameObject.SetActive(true);//切换空舰时由 barracksplanes 方法中控制星级的隐藏
            }
        }    
    }
    private void setShipShowModel(string strResId)
    {
        // The helper prefab is instantiated only on the first call. Later calls reuse it, so
        // re-running Init does not stack models under CVHeadObj.
        if (_modelHelper == null)
        {
            var prefab = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper") as GameObject;
            var modelBuilder = NGUITools.AddChild(CVHeadObj, prefab);
            _modelHelper = modelBuilder.GetComponent<CreateModelHelper>();
        }
        _modelHelper.CreateOrRefresh(strResId);
    }

    /// <summary>
    /// The checks run in a fixed order. First the base level lock, then remaining claims (claim
    /// button), then the special carrier 10005, then ownership, and only then the gold-buy button
    /// with its price. For example, a base at level 5 with BaseLevel "10,20" stops at the first
    /// check and shows the locked text.
    /// </summary>
    private void BuyCVForMoney()
    {
        // Without a gold-buy button this entry has no gold state to show, so the labels set by
        // CanReveice stay as they are.
        if (BuyCVButton == null)
        {
            return;
        }
        // Building id 1 is the base. Only the first BaseLevel entry is compared here, as
        // CanReveice splits the same column on ','.
        if (Game.CityMgr.GetBuildingInfoById(1).level < int.Parse(_line.GetRowField(ExlField_CVData.BaseLevel).ToString().Split(',')[0]))
        {
            GetBtn.gameObject.SetActive(false);
            BuyCVButton.SetActive(false);
            HaveGetBtnLabel.gameObject.SetActive(true);
            HaveGetBtnLabel.text = ExlDataMgr.GetTranslation("{9854001}");
        }
        else if (canGetCount - readyGetCount > 0)
        {
            GetBtn.isEnabled = true;
            GetBtnLabel.color = Color.white;
            GetBtn.gameObject.SetActive(true);
            HaveGetBtnLabel.gameObject.SetActive(false);
            BuyCVButton.SetActive(false);
        }
        //除开开元之神外 其余CV ，仅隐常伊实装后会轮空，依旧常驻CV无空缺 ，隐常伊空缺的时候做此处理，避免显示兑换按钮
        //CV常伊 [舰船库人物身份卡]做兑换道具时使用 重置兑换为2000252
        else if (_CVInfoId == 10005)
        {
            GetBtn.gameObject.SetActive(false);
            BuyCVButton.SetActive(false);
            HaveGetBtnLabel.gameObject.SetActive(true);
            HaveGetBtnLabel.text = ExlDataMgr.GetText(2000252);
        }
        //除开开元之神以外 所有cv 90级当天依然可兑换通常轮换cv的处理
        else if (checkCVHave(_CVInfoId))
        {
            GetBtn.gameObject.SetActive(false);
            BuyCVButton.SetActive(false);
            HaveGetBtnLabel.gameObject.SetActive(true);
            HaveGetBtnLabel.text = ExlDataMgr.GetText(2000252);
        }
        else
        {
            GetBtn.gameObject.SetActive(false);
            BuyCVButton.SetActive(true);
            HaveGetBtnLabel.gameObject.SetActive(false);
            BuyNeedMoneyLab.text = GoldCost.ToString();
        }
    }

    /// <summary>
    /// Called directly from Init and as the handler for the server receive event. It closes the
    /// loading overlay opened by OnClickGetBtn and OnClickBuyBtn2.
    /// </summary>
    private void CanReveice(int infoId)
    {
        LittleLoading.Close();
        // Every list entry subscribes to the same event, so each one ignores ids that are not its
        // own.
        if (_CVInfoId != infoId)
        {
            return;
        }

        RequireLabel.gameObject.SetActive(false);

        readyGetCount = Game.CVMgr.GetCVReceiveCount(infoId);

        // BaseLevel holds comma-separated levels. Which index applies depends on how many copies
        // are already claimed, as described below.
        string[] SplitString = _line.GetRowField(ExlField_CVData.BaseLevel).ToString().Split(',');

        int BaseLvl = 0;

        if (BuyCVButton != null)
        {
            BuyCVButton.SetActive(false);
        }

        // When the row grants no claims, the requirement label is hidden and the claim button is
        // left as it was.
        if (canGetCount > 0)
        {
            int curLvl = Game.CityMgr.GetBuildingInfoById(1).level;

            // Starts disabled and grey. If no branch below finds the level high enough, the button
            // stays in this state.
            GetBtn.isEnabled = false;
            GetBtnLabel.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
            //可获得的编队数为0 至少0个 至多1个 至少1个  至多2个

            //当解锁数量为0时，领取基础等级为SplitString[0]
            //当解锁数量为一个时,当可领取个数为一个时 解锁等级为SplitString[0]，如果已领取一个则如果又能解锁第二个，则读SplitString[1],如果：已领取个数为1个，基础等级小于SplitString[1],则不可领取
            //当解锁数量为两个时，当已领取个数为零时，读SplitString[0]，已领取个数为1时，读SplitString[1],已领取满个数时，读SplitString[2]，但是此时不可领，即已领取满个数时，不读值

            if (readyGetCount == 0)
            {
                // For example, with BaseLevel "10,30", canGetCount 2 and a base at level 12, 12 >=
                // 10 and 2 - 0 > 0, so the button is enabled and the label asks for level 10.
                BaseLvl = int.Parse(SplitString[0]);

                if (curLvl >= BaseLvl)
                {
                    //可领取该船舰
                    if (canGetCount - readyGetCount <= 0)
                    {
                        GetBtn.isEnabled = false;
                        GetBtnLabel.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
                        GetBtn.gameObject.SetActive(false);
                        HaveGetBtnLabel.gameObject.SetActive(true);
                        HaveGetBtnLabel.text = ExlDataMgr.GetText(2000252);
                    }
                    else
                    {
                        GetBtn.isEnabled = true;
                        GetBtnLabel.color = Color.white;
                        GetBtn.gameObject.SetActive(true);
                        HaveGetBtnLabel.gameObject.SetActive(false);
                    }
                }

                RequireLabel.gameObject.SetActive(true);
            }
            else if (readyGetCount == 1 && curLvl >= BaseLvl)
            {
                RequireLabel.gameObject.SetActive(true);
                // With one claim allowed and one taken, index 0 is read and 1 - 1 <= 0 shows the
                // claimed text. With two allowed, index 1 is read. For example, "10,30" with the
                // base at 25 leaves the button disabled. Any other canGetCount leaves BaseLvl at
                // 0.
                if (canGetCount == 1)
                {
                    BaseLvl = int.Parse(SplitString[0]);
                }
                else if (canGetCount == 2)
                {
                    BaseLvl = int.Parse(SplitString[1]);
                }

                if (curLvl >= BaseLvl)
                {
                    if (canGetCount - readyGetCount <= 0)
                    {
                        GetBtn.isEnabled = false;
                        GetBtnLabel.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
                        GetBtn.gameObject.SetActive(false);
                        HaveGetBtnLabel.gameObject.SetActive(true);
                        HaveGetBtnLabel.text = ExlDataMgr.GetText(2000252);
                    }
                    else
                    {
                        GetBtn.isEnabled = true;
                        GetBtnLabel.color = Color.white;
                        GetBtn.gameObject.SetActive(true);
                        HaveGetBtnLabel.gameObject.SetActive(false);
                    }
                }
            }
            else if (readyGetCount == 2 && curLvl >= BaseLvl)
            {
                // With two copies claimed, only the label is hidden. The button keeps the disabled
                // state set above.
                RequireLabel.gameObject.SetActive(false);
            }
            else
            {
                RequireLabel.gameObject.SetActive(false);
            }

            // The text is formatted even when the label is hidden. It shows BaseLvl, which stays 0
            // in branches that never read a level.
            RequireLabel.text = string.Format(ExlDataMgr.GetText(5055), BaseLvl);
        }
        else
        {
            RequireLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Counts owned copies of the carrier in CVMgr.CVInfoList. For buyway other than 2 the loop
    /// stops at the first match, so getCount is 0 or 1 and any owned copy blocks payment.
    /// </summary>
    private void CanPayBuy(int infoId, int buyway = 0)
    {
        int getCount = 0;

        for (int i = 0; i < Game.CVMgr.CVInfoList.Count;i++)
        {
            if (infoId == Game.CVMgr.CVInfoList[i].infoId)
            {
                getCount++;

                if (buyway != 2)
                {
                    break;
                }
            }
        }

        bool CanPay = getCount <= 0 ? true : false;

        if (buyway == 2)
        {
            // A limit of 0 or less keeps the one-copy rule. For example, with a limit of 3, owning
            // 2 still allows payment and owning 3 does not.
            int limitCount = ExlField_CVData.GetCanBuyNum(infoId);

            if (limitCount > 0)
            {
                CanPay = getCount < limitCount;
            }
        }

        // Enabling the button and hiding the "have" label are done together, so exactly one of the
        // two is visible.
        if (CanPay)
        {
            //可领取该船舰
            PayButBtn.isEnabled = true;
            PayBuyBtnLabel.color = Color.white;
            PayButBtn.gameObject.SetActive(true);
            HavePayBtnLabel.gameObject.SetActive(false);
        }
        else
        {
            PayButBtn.isEnabled = false;
            PayBuyBtnLabel.color = new Color(142f / 255f, 142f / 255f, 142f / 255f);
            PayButBtn.gameObject.SetActive(false);
            HavePayBtnLabel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns true if any entry in CVInfoList has this id. The loop does not stop early, so it
    /// always visits every entry.
    /// </summary>
    private bool checkCVHave(int infoId)
    {
        bool have = false;

        for (int i = 0; i < Game.CVMgr.CVInfoList.Count; i++)
        {
            if (infoId == Game.CVMgr.CVInfoList[i].infoId)
            {
                have = true;
            }
        }

        return have;
    }

    /// <summary>
    /// Looks up this carrier's piece id in CVMgr.CVPieceList and updates only when the count has
    /// changed. At or above the need, the slider is full, the label is green and the exchange flag
    /// is set. For example, 7 of 10 gives 0.7 in white. Without an entry, nothing changes.
    /// </summary>
    public void Refresh()
    {
        foreach (var temp in Game.CVMgr.CVPieceList)
        {
            if (temp.Key == _CVNeedPieceId && temp.Value != curPatchNum)
            {
                curPatchNum = temp.Value;
                CurPatchNumLabel.text = (curPatchNum + " / " + _CVNeedPieceNum).ToString();
                if (curPatchNum >= _CVNeedPieceNum)
                {
                    isGetThis = true;
                    PatchNumSlider.value = 1.0f;
                    CurPatchNumLabel.color = Color.green;
                }
                else
                {
                    isGetThis = false;
                    PatchNumSlider.value = curPatchNum*1.0f / (_CVNeedPieceNum*1.0f);                                       
                    CurPatchNumLabel.color = Color.white;
                }
            }
        }
    }

    /// <summary>
    /// Returns null when no parent is assigned. Otherwise it instantiates the effect prefab once
    /// under ResearchEffectParent and returns the cached UISpriteAnimation after that.
    /// </summary>
    private UISpriteAnimation GetResearchEffect()
    {
        if (_UIResearchEffect != null)
        {
            return _UIResearchEffect;
        }

        if (ResearchEffectParent == null)
        {
            return null;
        }

        if (ResearchEffectPrefab == null)
        {
            ResearchEffectPrefab = GameAssetCache.LoadPrefab("Prefabs/Base/CVStrongEffect") as GameObject;
        }
        GameObject tObj = NGUITools.AddChild(ResearchEffectParent, ResearchEffectPrefab);
        // Copies the prefab's local position, rotation and scale onto the instance so its authored
        // placement is kept under the new parent.
        tObj.transform.localPosition = ResearchEffectPrefab.transform.localPosition;
        tObj.transform.localRotation = ResearchEffectPrefab.transform.localRotation;
        tObj.transform.localScale = ResearchEffectPrefab.transform.localScale;

        _UIResearchEffect = tObj.GetComponent<UISpriteAnimation>();
        return _UIResearchEffect;
    }

    public CVResearchList() { }

    /// <summary>
    /// Maps quality 1 to 5 to a colour for the base sprite, pin and bottom colours on
    /// cvResearchBgColor, and a colour with alpha 180/255 on the Yun sprite. Values outside 1 to 5
    /// match no case and leave the colours unchanged.
    /// </summary>
    void SetQualityNew(int quality)
    {
        switch (quality)
        {
            case 1:
                if (CVPinZhiBg != null)
                {
                    CVPinZhiBg.color = Color.white;
                }
                if (cvResearchBgColor != null)
                {
                    cvResearchBgColor.SetPinColor(Color.white);
                    cvResearchBgColor.SetDiColor(Color.white);
                }

                if (CVPinZhiBgYun != null)
                {
                    CVPinZhiBgYun.color = Color.white;
                }
                break;

            case 2:
                if (CVPinZhiBg != null)
                {
                    CVPinZhiBg.color = new Color(44f / 255f, 77f / 255f, 32f / 255f);
                }
                if (cvResearchBgColor != null)
                {
                    cvResearchBgColor.SetPinColor(new Color(109f / 255f, 246f / 255f, 60f / 255f));
                    cvResearchBgColor.SetDiColor(new Color(99f / 255f, 219f / 255f, 52f / 255f));
                }

                if (CVPinZhiBgYun != null)
                {
                    CVPinZhiBgYun.color = new Color(33f / 255f, 150f / 255f, 41f / 255f, 180f / 255f);
                }
                      break;
            case 3:
                if (CVPinZhiBg != null)
                {
                    CVPinZhiBg.color = new Color(38f / 255f, 68f / 255f, 96f / 255f);
                }
                if (cvResearchBgColor != null)
                {
                    cvResearchBgColor.SetPinColor(new Color(105f / 255f, 200f / 255f, 246f / 255f));
                    cvResearchBgColor.SetDiColor(new Color(15f / 255f, 146f / 255f, 255f / 255f));
                }

                if (CVPinZhiBgYun != null)
                {
                    CVPinZhiBgYun.color = new Color(35f / 255f, 99f / 255f, 163f / 255f, 180f / 255f);
                }
                      break;
            case 4:
                if (CVPinZhiBg != null)
                {
                    CVPinZhiBg.color = new Color(95f / 255f, 53f / 255f, 94f / 255f);
                }
                if (cvResearchBgColor != null)
                {
                    cvResearchBgColor.SetPinColor(new Color(243f / 255f, 105f / 255f, 246f / 255f));
                    cvResearchBgColor.SetDiColor(new Color(255f / 255f, 68f / 255f, 250f / 255f));
                }

                if (CVPinZhiBgYun != null)
                {
                    CVPinZhiBgYun.color = new Color(185f / 255f, 55f / 255f, 188f / 255f, 180f / 255f);
                }
                      break;
            case 5:
                if (CVPinZhiBg != null)
                {
                    CVPinZhiBg.color = new Color(144f / 255f, 51f / 255f, 0f / 255f);
                }
                if (cvResearchBgColor != null)
                {
                    cvResearchBgColor.SetPinColor(new Color(255f / 255f, 142f / 255f, 0f / 255f));
                    cvResearchBgColor.SetDiColor(new Color(214f / 255f, 66f / 255f, 0f / 255f));
                }

                if (CVPinZhiBgYun != null)
                {
                    CVPinZhiBgYun.color = new Color(255f / 255f, 142f / 255f, 0f / 255f, 180f / 255f);
                }
                      break;
        }
    }
 
    /// <summary>
    /// Shows a 10 second loading overlay and sends the claim request. CanReveice closes the overlay
    /// when a receive event arrives.
    /// </summary>
    public void OnClickGetBtn()
    {
        LittleLoading.Open(10.0f);
        GameSendMsg.C2SGetCV(_CVInfoId);
    }

    public void OnClickBuyBtn()
    {
        // Compares against the client's cached gold before anything is sent. When the gold is
        // short, only a message is pushed.
        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            //金币不足,购买失败
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
        }
        else
        {
            // A confirmation dialog with the cost in thousands-separated form is shown only while
            // the GotCV role value is non-zero. Otherwise the request is sent at once.
            if (Singleton<Game>.Instance.RoleData[(int)EPlayerGameData.GotCV] != 0)
            {
                //ExlDataMgr.GetText(222) : "提示：道具兑换后不可重置，确认消耗{0}金币购买该道具吗?"
                var temp = new MessageCase();
                temp.Show(string.Format(ExlDataMgr.GetText(222) , GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, OnClickBuyBtn2, null, null, null);
            }
            else
            {
                OnClickBuyBtn2(null);
            }
          
        }
        
    }

    /// <summary>
    /// The object parameter matches the MessageCase callback so this method can serve as the
    /// confirm action. It ignores the argument.
    /// </summary>
    private void OnClickBuyBtn2(object obj)
    {
        LittleLoading.Open(10.0f);
        GameSendMsg.C2SBuyCV(_CVInfoId);
    }

    /// <summary>
    /// Three routes depend on the Promotion and HolidayPromotion flags. When no product was
    /// resolved, the last route repeats Init's channel column choice to find a goods id. The pay
    /// button is disabled after any route until the next Init.
    /// </summary>
    public void OnClickPayBuyBtn()
    {
        if (Promotion)
        {
            Game.StoreMgr.BuySaleItem();
        }
        else if (HolidayPromotion)
        {
            ComponentBase temp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayHolidayPromotionPanel");
            if (temp is PayHolidayPromotionCV)
            {
                (temp as PayHolidayPromotionCV).CvGoldInit(_CVInfoId, 1);
            }
        }
        else
        {
            if (payItemInfo != null)
            {
                SdkforWin.ThroughArgs(payItemInfo.GetProductID());
            }
            else
            {
                int id = ExlField_CVData.Goods_ID;
                if (GamePlayerConfig.ClientChannel == (int)EMPLAYER_CLIENT_CHANNEL.IOS)
                {
                    id = ExlField_CVData.Goods_ID_IOS;
                }
                else if(GamePlayerConfig.ClientChannel==(int)EMPLAYER_CLIENT_CHANNEL.UC)
                {
                    id = ExlField_CVData.Goods_ID;
                }
                else
                {
                    ExlDataMgr.CVData.GetFieldByName("ClientChannel_" + GamePlayerConfig.ClientChannel + "_" + GamePlayerConfig.Platform, out id);
                }

                GameDebug.Log("CVResourchList.OnClickPayBuyBtn fieldId : " + id + "    id : " + _line.GetRowField(ExlField_CVData.CVImageID).ToString());
                SdkforWin.ThroughArgs(_line.GetRowField(id).ToString());
            }
        }
        PayButBtn.enabled = false;
    }

    /// <summary>
    /// Exchanges pieces for the carrier only when isGetThis is set and the id is real. The request
    /// is sent only while fewer than 20 carriers are owned. The flag is cleared after sending so a
    /// second press does not repeat the request.
    /// </summary>
    private void OnClick2()
    {
        if (isGetThis)
        {
            if (_CVInfoId == -1 || _CVInfoId == 0)
            {
                return;
            }

            if (Game.CVMgr.CVInfoList.Count < 20)
            {
                LittleLoading.Open(10.0f);
                GameSendMsg.C2SExchangeCV(_CVInfoId);
                // Records the requested id on CVBaseUI so the base UI can tell which carrier the
                // reply belongs to.
                CVBaseUI.exchangeCVId = _CVInfoId;
                isGetThis = false;
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-19310, false);
            }

        }
        else
        {
            //你没有相同的船舰碎片 无法兑换
            Singleton<MessageTotalMgr>.Instance.PushMessage(-19304, false);
        }
    }

    public void ClickWidget()
    {

    }
    /// <summary>
    /// Both the down and up click handlers open the same description window.
    /// </summary>
    public void OnClickCVDown()
    {
            ShowDes(detailStr, cvName);
    }

    public void OnClickCVUp()
    {
            ShowDes(detailStr, cvName);

    }

    /// <summary>
    /// Closes any open tip on the base UI, then passes the description panel a level 1, zero-exp,
    /// quality 1 carrier message that carries only this entry's id.
    /// </summary>
    private void ShowDes(string des, string cvname)
    {
        if (CVBaseUI.Instane != null)
        {
            CVBaseUI.Instane.SetCVRTipsClose();
        }
        net_pb.S2CAirCraftCarrier info = new net_pb.S2CAirCraftCarrier();
        info.exp = 0;
        info.infoId = _CVInfoId;
        info.level = 1;
        info.colorQuality = 1;
        var temp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesOtherPanel");
        (temp as CVDesOtherPanel).Init(info, true);
        
    }

     /// <summary>
     /// Reads a reward string of the form "id:count,id:count" and returns the first id. For
     /// example, "2001:5,3002:1" gives 2001. A first entry without ':' gives 0, and a non-numeric
     /// id makes int.Parse throw.
     /// </summary>
     private int GetACItemId(String temp)
     {
         int itemId = 0;
 
         string[] strs = temp.Split(new char[] { ',' });
         if (strs.Length >= 1)
         {
             string[] _strs = strs[0].Split(new char[] { ':' });
             if (_strs.Length >= 2)
             {
                 itemId = int.Parse(_strs[0]);
             }
         }
         return itemId;
     }

     /// <summary>
     /// Does nothing when Promotion is false. Otherwise it first picks the sale goods column by
     /// channel, the same way Init does, and finds the pay reward for that goods id.
     /// </summary>
     public void SetPromotion(ExlRow saleRandomLine, bool Promotion)
     {
         if (Promotion)
         {
             string goodsId = string.Empty;

             int id = ExlField_SaleRandom.Goods_ID;
             if (GamePlayerConfig.ClientChannel == (int)EMPLAYER_CLIENT_CHANNEL.IOS)
             {
                 id = ExlField_SaleRandom.Goods_ID_IOS;
             }
             else if (GamePlayerConfig.ClientChannel == (int)EMPLAYER_CLIENT_CHANNEL.UC)
             {
                 id = ExlField_SaleRandom.Goods_ID;
             }
             else
             {
                 ExlDataMgr.SaleRandom.GetFieldByName("ClientChannel_" + GamePlayerConfig.ClientChannel + "_" + GamePlayerConfig.Platform, out id);
             }
             goodsId = saleRandomLine != null ? saleRandomLine.GetRowField(id).ToString() : string.Empty;

             GameDebug.Log("CVResearchList . SetPromotion : goods id : " + goodsId + "    fieldId : " + id);

             salePromotion = saleRandomLine != null ? Game.PayMsg.GetPayRewardByGoodsId(goodsId) : null;

             if (salePromotion != null)
             {
                 // The reward's first item id leads, through the item's Arg1, to a CVData row.
                 // Init runs on that row before the visibility changes below, because Init shows
                 // its own panels and these lines must override them.
                 int item = GetACItemId(salePromotion.reward);
                 int itemId = ExlField_Item.GetItemArg1(item);
                 var temp = ExlDataMgr.CVData.GetRowById(itemId);
                 if (temp != null)
                 {
                     Init(temp, false);
                 }
             }

             this.Promotion = Promotion;
             SetVisable(PromotionObj, Promotion);
 
             SetVisable(GooseObj1, !Promotion);
             SetVisable(GooseObj3, !Promotion);
             SetVisable(GooseObj2, !Promotion);
             SetVisable(GetBuyObj, false);
             SetVisable(OnlyBuyObj, false);
             // A null sale row hides the sale panel and returns before the countdown starts.
             if (saleRandomLine == null)
             {
                 SetVisable(SaleBuyObj, false);
                 return;
             }
             else
             {
                 SetVisable(SaleBuyObj, true);
             }

             SetRefreshTime();

             int currency = (int)saleRandomLine.GetRowField(ExlField_SaleRandom.currency);

             // Every cost icon gets the sprite for the sale row's currency.
             for (int jj = 0; jj < this.CostTypeSpr.Length; jj++)
             {
                 this.CostTypeSpr[jj].spriteName = Game.StoreMgr.GetResSprName(currency);
             }
             // With a pay reward, prices come from InitPromotion. Without one, the Cost and
             // Qrginal_Cost columns are used.
             if (salePromotion != null)
             {
                 SaleItemID = (int)saleRandomLine.GetRowField(ExlField_SaleRandom.ID);
                 curCurrency = (int)saleRandomLine.GetRowField(ExlField_SaleRandom.currency);
                 InitPromotion();
             }
             else
             {
                 int cost = (int)saleRandomLine.GetRowField(ExlField_SaleRandom.Cost);
                 int qrginalCost = (int)saleRandomLine.GetRowField(ExlField_SaleRandom.Qrginal_Cost);
                 // A cost of 0 or less hides the sale panel.
                 if (cost <= 0)
                 {
                     SetVisable(SaleBuyObj, false);
                     return;
                 }
                 // Differing costs show the discount pair. For example, 800 against 1000 shows
                 // both values with thousands separators, while equal costs show one price.
                 if (cost != qrginalCost)
                 {
                     SetVisable(DiscountObj, true);
                     SetVisable(PriceObj, false);
                     NowCost.text = GameCoinUtil.ToQianFenHaoString(cost);
                     OldCost.text = GameCoinUtil.ToQianFenHaoString(qrginalCost);
                 }
                 else
                 {
 
                     SetVisable(PriceObj, true);
                     SetVisable(DiscountObj, false);
                     Price.text = GameCoinUtil.ToQianFenHaoString(cost);
                 }
             }
         }
     }

     /// <summary>
     /// Does nothing unless SaleItemID is set. Prices are written only when the sale row's currency
     /// is 100 and a pay reward is stored; other currencies fall through without changes.
     /// </summary>
     public void InitPromotion()
     {
         if (SaleItemID == 0 || SaleItemID == -1)
         {
             return;
         }
         // Builds today's date from server seconds, appends " 23:59:59" and converts the result to
         // seconds with PayAcvitityList.endDateSeconds.
         long Now = Game.GetServerTimeMilliseconds() / 1000;
         string nowDate = DateTimeExtend.ToTimeFormatStringByQuan((int)Now, 1);
         string endDate = nowDate + " 23:59:59";
         endDate = PayAcvitityList.endDateSeconds(endDate);
         double EndTs = double.Parse(endDate);

         curCurrency = ExlField_SaleRandom.GetSPCurrency(SaleItemID);

         float orginalAmount = ExlField_SaleRandom.GetSPOrginalAmount(SaleItemID);
         int amount = ExlField_SaleRandom.GetSPAmount(SaleItemID);
         if (curCurrency == 100)
         {
             int itemId = ExlField_SaleRandom.GetSPItemId(SaleItemID);

             if (salePromotion == null)
             {
                 return;
             }

             thisPayID = salePromotion.id;

             payItemInfo = Game.PayMsg.getProductItem(salePromotion.goodsId);

             string number = string.Empty;
             string price_fu = string.Empty;

             if (payItemInfo != null)
             {
                 price_fu = payItemInfo.GetFormat_Price();
 
                 // Keeps every character that is not a digit (codes 48 to 57) or '.' (code 46),
                 // leaving the currency prefix. For example, "US$4.99" leaves "US$".
                 for (int i = 0; i < price_fu.Length; i++)
                 {
                     int price_int = price_fu[i];
 
                     if (((price_int >= 48) && (price_int <= 57)) || (price_int == 46))
                         continue;
                     else
                         number += price_fu[i];
                 }       

                 // An original amount of -1 or 0 means no discount, so only the formatted price is
                 // shown.
                 if (orginalAmount == -1 || orginalAmount == 0)
                 {
                     this.DiscountObj.SetActive(false);
                     this.PriceObj.SetActive(true);
                     this.Price.text = price_fu;
                 }
                 else
                 {
                     this.DiscountObj.SetActive(true);
                     this.PriceObj.SetActive(false);
                     // The old price is the prefix plus GetPrice times payShould divided by
                     // 1000000, with two decimals.
                     this.OldCost.text = number + string.Format("{0:f2}", (payItemInfo.GetPrice() * float.Parse(salePromotion.payShould) / 1000000.0f));
                     this.NowCost.text = price_fu;
                 }
             }
             else
             {
                 // Without a store product, the price is built from the reward's pay string with a
                 // "US$" prefix.
                 price_fu = string.Format("US${0}", salePromotion.pay);

                 for (int i = 0; i < price_fu.Length; i++)
                 {
                     int price_int = price_fu[i];

                     if (((price_int >= 48) && (price_int <= 57)) || (price_int == 46))
                         continue;
                     else
                         number += price_fu[i];
                 }

                 float sales = float.Parse(salePromotion.pay);
                 float shold = float.Parse(salePromotion.payShould);

                 if (orginalAmount == -1 || orginalAmount == 0)
                 {
                     this.DiscountObj.SetActive(false);
                     this.PriceObj.SetActive(true);
                     this.Price.text = price_fu;
                 }
                 else
                 {
                     this.DiscountObj.SetActive(true);
                     this.PriceObj.SetActive(false);
                     // Here the old price is pay times payShould. For example, pay "4.99" and
                     // payShould "2" give "US$9.98".
                     this.OldCost.text = number + string.Format("{0:f2}", sales * shold);
                     this.NowCost.text = price_fu;
                 }
                 
             }
         }
     }

     void SetRefreshTime()
     {
         // Both calls use the string form because StopCoroutine by name only stops coroutines that
         // were started by name.
         StopCoroutine("CountSeconds");
         StartCoroutine("CountSeconds");
     }

     IEnumerator CountSeconds()
     {
         // The countdown runs for as long as this component is enabled; each SetPromotion call
         // stops the running one before starting a new one, so only one writes the label.
         var seconds = Game.StoreMgr.GetCountDown();
         while (true)
         {
             // Counts down in real time until the value goes negative, then stops decreasing. The
             // label still refreshes every frame, and the int cast truncates, so 59.7 shows as 59.
             if (seconds >= 0)
                 seconds -= RealTime.deltaTime;
 
             if (PromotionCountDown)
             {
                 PromotionCountDown.text = DateTimeExtend.ToSmartTimeFormatString((int)seconds);
             }
             yield return 0;
         }
     }

     /// <summary>
     /// Unity's bool check on the object treats null and destroyed objects alike, so unassigned
     /// inspector fields are skipped quietly.
     /// </summary>
     private void SetVisable(GameObject obj, bool visible)
     {
         if (obj)
             obj.SetActive(visible);
     }
}
