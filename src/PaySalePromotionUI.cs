/*
 * Fills the promotion purchase window for one promotion id and carries out the purchase.
 * InitSPromotion reads the promotion's currency, amounts and item from table helpers, then takes
 * one of three branches. Currency 100 shows a pay-reward package, 101 a gold purchase row for this
 * platform, and any other code an item priced in an in-game resource. Each branch picks the
 * visible price buttons and icons and stores the ids that OnClickBuySPReward needs. That handler
 * either goes through a pay check and the SDK, or checks the local balance, optionally confirms,
 * and sends the promotion-buy request. Event handlers subscribed while the window is enabled close
 * the loading overlay and react to the server replies.
 */
using net_pb;
using UnityEngine;
using System.Collections.Generic;
using System;

//================================优惠活动================================
//=============================================================================================
    public class PaySalePromotionUI : ComponentBase
    {
        /// <summary> 指挥官图像Icon </summary>
        public UITexture CVIcon;
        /// <summary>
        /// Shown only for plane-blueprint items in the resource branch.
        /// </summary>
        public UITexture PlaneIcon;

        public UITexture ItemIcon;
        public GameObject ItemObj;
        public UILabel RewardNameNum;

        public UILabel TitleLabel;
        public UILabel RewardDesLabel;

        /// <summary>
        /// 优惠倒计时
        /// </summary>
        public UILabel TimeLabel;
        /// <summary>
        /// 优惠按钮1
        /// </summary>
        public GameObject PayBuyOneBtn;
        /// <summary>
        /// Price label on the single pay button; SetBtnIsActive greys it together with that button.
        /// </summary>
        public UILabel PayBuyOCurPrice;
        /// <summary>
        /// 优惠按钮2
        /// </summary>
        public GameObject PayBuyTwoBtn;
        public UILabel PayBuyOldPrice;
        public UILabel PayBuyCurPrice;
        /// <summary>
        /// 优惠按钮1
        /// </summary>
        public GameObject ResBuyBtnOnePriceBtn;
        public UILabel ResBuyOCurPrice;
        public UISprite ResBuyOIcon;
        /// <summary>
        /// 优惠按钮2
        /// </summary>
        public GameObject ResBuyBtnTwoPriceBtn;
        public UILabel ResBuyTOldPrice;
        public UISprite ResBuyTOIcon;
        public UILabel ResBuyTCurPrice;
        public UISprite ResBuyTCIcon;
        /// <summary>
        /// 当前优惠际活动
        /// </summary>
        private int curPromotionId;
        /// <summary>
        /// 当前优惠价格类型
        /// </summary>
        private int curCurrency;
        /// <summary>
        /// 倒计时
        /// </summary>
        private double times;
        /// <summary>
        /// 是否倒计时
        /// </summary>
        private bool bol;
        /// <summary>
        /// 真实花费
        /// </summary>
        private int realCost;
        /// <summary>
        /// 指挥官卡
        /// </summary>
        private S2CPayReward salePromotion;

        /// <summary>
        /// Pay row chosen in the currency 101 branch; S2CPayCheck falls back to its goods id when
        /// no store product was found.
        /// </summary>
        private ExlRow payGoldLine;
        /// <summary>
        /// Store product for the current goods id, or null. When it is set, its formatted price and
        /// product id are used instead of the table values.
        /// </summary>
        private Product_Pay payItemInfo;


        /// <summary>
        /// Pay id sent with the pay check for currency 101; it is also set from the package in the
        /// currency 100 branch.
        /// </summary>
        private int thisPayID;

        /// <summary>
        /// 物品对应ID
        /// </summary>
        private int itemID;
        /// <summary>
        /// 物品数量
        /// </summary>
        private int count;
        /// <summary>
        /// 非礼包物品ID
        /// </summary>
        private string thisGoodsID=string.Empty;
        /// <summary>
        /// Kept so OnCloseBtn can dismiss an open confirmation box.
        /// </summary>
        MessageCase mb;
        void Start()
        {

        }

        /// <summary>
        /// Each subscription has a matching removal in OnDisable, so a hidden window receives no
        /// server events.
        /// </summary>
        void OnEnable()
        {
            Singleton<Game>.Instance.S2CPromotionEvent += S2CPromotionUpdate;
            Singleton<Game>.Instance.S2CPayCheckEvent += S2CPayCheck;
            Singleton<Game>.Instance.S2CGetCVEvent += GetCV;
            Singleton<Game>.Instance.ItemBuySuccess += ItemBuySuccess;
        }

        void OnDisable()
        {
            Singleton<Game>.Instance.S2CPromotionEvent -= S2CPromotionUpdate;
            Singleton<Game>.Instance.S2CPayCheckEvent -= S2CPayCheck;
            Singleton<Game>.Instance.S2CGetCVEvent -= GetCV;
            Singleton<Game>.Instance.ItemBuySuccess -= ItemBuySuccess;
        }

        /// <summary>
        /// Reacts only when the bought item matches the item shown by the resource branch; itemID
        /// stays 0 unless that branch ran. The listed ids return without an animation. Any other id
        /// flies in as one reward entry built from the item id and the stored count.
        /// </summary>
        void ItemBuySuccess(int itemId)
        {
            if (itemID == itemId)
            {
                if (itemId == 30001 || itemId == 30002 || itemId == 30003 || itemId == 30004 || itemId == 30005 || itemId == 30006 || itemId == 30007 || itemId == 30008 || itemId == 30009 || itemId == 300010 || itemId == 300011)
                    return;
                List<PBReward> listPB = new List<PBReward>();

                PBReward pbReward = new PBReward();
                pbReward.type = 7;
                pbReward.arg1 = itemId;
                pbReward.arg2 = count;

                listPB.Add(pbReward);

                //动画飞物品
                Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(listPB, 0f, false, int.Parse("1"));
            }
        }

        /// <summary>
        /// 指挥官船福利
        /// </summary>
        /// <param name="newinfo"></param>
        void GetCV(S2CAirCraftCarrier newinfo)
        {
            // The overlay is closed first. The success panel and message appear only if the
            // carrier id has a table row; otherwise nothing else happens.
            LittleLoading.Close();
            ExlRow data = ExlDataMgr.CVData.GetRowById(newinfo.infoId);
            if (data != null)
            {
                // All panels, this window included, are closed before the success panel is added
                // under the city UI.
                WorldUIMain.Instance.CloseAllUIPanel();
                GameObject itemBaseObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel", false, true);
                GameObject shareObj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, itemBaseObj);

                shareObj.GetComponent<CVGetSuccessUI>().Init(data, newinfo.colorQuality);
                Singleton<MessageTotalMgr>.Instance.PushMessage(222, false, data.GetRowField(ExlField_CVData.CVImageID));
            }
        }

        void Update()
        {
            if (bol)
            {
                times -= RealTime.deltaTime;

                TimeLabel.text = ((int)times).ToHourMinuteSecondString();
                if (times <= 0)
                {
                    bol = false;
                    // When the countdown ends, the label is fixed at zero, however far below zero
                    // the last frame step took times.
                    if (this != null && gameObject != null)
                    {
                        TimeLabel.text = int.Parse("0").ToHourMinuteSecondString();
                        
                    }
                }
            }
        }


        public void InitSPromotion(int promotionId)
        {
            curPromotionId = promotionId;
            // Ids 0 and -1 only store the id and return, leaving the widgets and countdown as they
            // were.
            if (promotionId == 0 || promotionId == -1)
            {
                return;
            }

            // Same end-of-day countdown as the promotion button: the seconds from server time to
            // 23:59:59 of the current date.
            long curTime = Game.GetServerTimeMilliseconds() / 1000;
            string curDate = DateTimeExtend.ToTimeFormatStringByQuan((int)curTime,1);
            string targetTime = curDate + " 23:59:59";
            double targetDate = double.Parse(PayAcvitityList.endDateSeconds(targetTime));
            times = targetDate - curTime;
            GameDebug.Log("SPromotionUI   ===== curDate" + curDate + ",,,," + "targetTime=== " + targetTime + ",,," + "times===" + times);
            bol = true;

            // The currency code picks the branch below. After the branches, codes 2, 3 and 4 pick
            // matching resource icons and every other code the gold icon.
            curCurrency = ExlField_SaleRandom.GetSPCurrency(promotionId);
            float originalAmount = ExlField_SaleRandom.GetSPOrginalAmount(promotionId);
            int spAmount = ExlField_SaleRandom.GetSPAmount(promotionId);
            // Branch 100: the promotion's item id is a pay-reward group. Without a matching
            // package the method returns before prices, icons and the currency sprites are set.
            if (curCurrency == 100)
            {
                int itemId = ExlField_SaleRandom.GetSPItemId(promotionId);
                salePromotion = Game.PayMsg.GetPayRewardByGroupId(itemId);
                if (salePromotion == null)
                {
                    return;
                }
                thisPayID = salePromotion.id;
                // saleIcon 0 or 1 shows the generic item icon chosen by the package's res number.
                // Res values outside 1 to 5 keep the previous texture.
                if (salePromotion.saleIcon == 1 || salePromotion.saleIcon == 0)
                {
                    CVIcon.gameObject.SetActive(false);
                    ItemObj.gameObject.SetActive(true);
                    PlaneIcon.gameObject.SetActive(false);
                    string iconBasePath = "Textures/Pay/";
                    switch (int.Parse(salePromotion.res))
                    {
                        case 1:
                            ItemIcon.mainTexture = GameAssetCache.LoadTexture(iconBasePath + "CZ-hd-zhandou", true, true, true, true, true);
                            break;
                        case 2:
                            ItemIcon.mainTexture = GameAssetCache.LoadTexture(iconBasePath + "CZ-hd-Power", true, true, true, true, true);
                            break;
                        case 3:
                            ItemIcon.mainTexture = GameAssetCache.LoadTexture(iconBasePath + "CZ-hd-hangmu", true, true, true, true, true);
                            break;
                        case 4:
                            ItemIcon.mainTexture = GameAssetCache.LoadTexture(iconBasePath + "CZ-hd-feiji", true, true, true, true, true);
                            break;
                        case 5:
                            ItemIcon.mainTexture = GameAssetCache.LoadTexture(iconBasePath + "CZ-hd-heping", true, true, true, true, true);
                            break;
                    }

                    RewardDesLabel.text = ExlDataMgr.GetTranslation(salePromotion.heading);
                }
                else if (salePromotion.saleIcon == 2)
                {
                    CVIcon.gameObject.SetActive(true);
                    ItemObj.gameObject.SetActive(false);
                    PlaneIcon.gameObject.SetActive(false);
                    string full =  salePromotion.carrierR;
                    CVIcon.mainTexture = GameAssetCache.LoadTexture(full,true,true,true,true,true);
                    int itemID = ExlField_SaleRandom.GetSPItemId(promotionId);
                    RewardDesLabel.text = ExlField_Item.GetItemDes(itemID);
                }
                RewardNameNum.text = ExlDataMgr.GetTranslation(salePromotion.heading);
                // Whether a store product exists for the package's goods id decides which of the
                // two price paths below runs.
                payItemInfo = Game.PayMsg.getProductItem(salePromotion.goodsId);
                string curRealCost = string.Empty;
                string priceStr = string.Empty;
                if (payItemInfo != null)
                {
                    priceStr = payItemInfo.GetFormat_Price();
                    // Drops digits and periods (character codes 48 to 57 and 46), keeping only the
                    // currency symbol. For example, "US$4.99" leaves "US$", which becomes the
                    // prefix of the old price.
                    for (int i = 0; i < priceStr.Length; i++)
                    {
                        int t = priceStr[i];
                        if ((t >= 48 && t <= 57) || t == 46)
                        {
                            continue;
                        }
                        curRealCost += priceStr[i];
                    }

                    // An original amount of -1 or 0 means no discount, so only the single-price
                    // button shows; otherwise the two-price button shows both old and current
                    // price.
                    if (originalAmount == -1 || originalAmount == 0)
                    {
                        PayBuyOneBtn.SetActive(true);
                        PayBuyTwoBtn.SetActive(false);
                        ResBuyBtnOnePriceBtn.SetActive(true);
                        ResBuyBtnTwoPriceBtn.SetActive(false);
                        ResBuyOCurPrice.text = priceStr;
                    }
                    else
                    {
                        PayBuyOneBtn.SetActive(false);
                        PayBuyTwoBtn.SetActive(true);
                        ResBuyBtnOnePriceBtn.SetActive(false);
                        ResBuyBtnTwoPriceBtn.SetActive(true);
                        // The old price is the store price times payShould divided by 1,000,000,
                        // formatted to two decimals. For example, a price of 4.99 with payShould
                        // "2000000" gives "US$9.98".
                        ResBuyTOldPrice.text = curRealCost + string.Format("{0:f2}", (payItemInfo.GetPrice() * float.Parse(salePromotion.payShould) / 1000000f));
                        ResBuyTCurPrice.text = priceStr;

                    }

                }
                else
                {
                    // Without a store product, the price comes from the package's pay value with a
                    // US$ prefix. The old price comes from the promotion table's original amount.
                    priceStr = string.Format("US${0}", salePromotion.pay);
                    for (int i = 0; i < priceStr.Length; i++)
                    {
                        int t = priceStr[i];
                        if ((t >= 48 && t <= 57) || t == 46)
                        {
                            continue;
                        }
                        curRealCost += priceStr[i];
                    }

                    float originalGold = float.Parse(salePromotion.pay);
                    float shouldGold = float.Parse(salePromotion.payShould);
                    if (originalAmount == -1 || originalAmount == 0)
                    {
                        PayBuyOneBtn.SetActive(true);
                        PayBuyTwoBtn.SetActive(false);
                        // Resource buttons stay hidden on this path; only the pay buttons show.
                        ResBuyBtnOnePriceBtn.SetActive(false);
                        ResBuyBtnTwoPriceBtn.SetActive(false);
                        PayBuyOCurPrice.text = priceStr;
                    }
                    else
                    {
                        PayBuyOneBtn.SetActive(false);
                        PayBuyTwoBtn.SetActive(true);
                        ResBuyBtnOnePriceBtn.SetActive(false);
                        ResBuyBtnTwoPriceBtn.SetActive(false);
                        PayBuyOldPrice.text = string.Format("US${0}", ExlField_SaleRandom.GetSPOrginalAmount(promotionId));
                        PayBuyCurPrice.text = priceStr;

                    }

                }
            }

            else if (curCurrency == 101)
            {
                // Branch 101: the promotion's item id is a pay group, resolved to the pay row for
                // this platform. A missing row returns early, before the currency sprites are set.
                CVIcon.gameObject.SetActive(false);
                ItemObj.gameObject.SetActive(true);
                PlaneIcon.gameObject.SetActive(false);
                int dealType = -1;
                dealType = GamePlayerConfig.Platform;
                GameDebug.Log("===========PaySalePromotionUI============Deviece dealType=== " + dealType);

                int payGroupId = ExlField_SaleRandom.GetSPItemId(promotionId);
                payGoldLine = ExlField_Pay.GetPayRowByGroupIdAndType(payGroupId, dealType);
                GameDebug.Log("===========PaySalePromotionUI============Deviece dealType=== " + dealType + "   payGroupId : " + payGroupId);
                if (payGoldLine == null)
                {
                    return;
                }
                GameDebug.Log("===========PaySalePromotionUI============Deviece dealType=== " + dealType + "   payGroupId : " + payGroupId + "   payGoldLine.id : " + payGoldLine.GetRowField(ExlField_Pay.PayID));
                // This pay id is what OnClickBuySPReward sends in the pay check.
                thisPayID = (int)payGoldLine.GetRowField(ExlField_Pay.PayID);
                payItemInfo = Game.PayMsg.getProductItem(payGoldLine.GetRowField(ExlField_Pay.Goods_ID).ToString());
                string strRes = ExlField_Pay.Get_Res(thisPayID);
                ItemIcon.mainTexture = GameAssetCache.LoadTexture(strRes,true,true,true,true,true);
                string priceStr = string.Empty;

                // The store's formatted price is preferred; otherwise the raw Pay field of the row
                // is shown.
                if (payItemInfo != null)
                {
                    priceStr = payItemInfo.GetFormat_Price();
                }
                else
                {
                    priceStr =payGoldLine.GetRowField(ExlField_Pay.Pay).ToString();
                }

                // The button is re-enabled first so an earlier disabled state doesn't carry over;
                // the limit check below may disable it again.
                SetBtnIsActive(true);
                PayBuyOneBtn.SetActive(true);
                PayBuyTwoBtn.SetActive(false);
                ResBuyBtnOnePriceBtn.SetActive(false);
                ResBuyBtnTwoPriceBtn.SetActive(false);

                PayBuyOCurPrice.text = priceStr;

                int weGetGoldCount = (int)payGoldLine.GetRowField(ExlField_Pay.Getgold);
                thisGoodsID = payGoldLine.GetRowField(ExlField_Pay.Goods_ID).ToString();
                // A positive Limit caps purchases. The store product's day count is compared when
                // it exists, otherwise the arg3 of the SDK test record. A count of 3 against Limit
                // 3 disables the button.
                if ((int)payGoldLine.GetRowField(ExlField_Pay.Limit) > 0)
                {
                    if (payItemInfo != null)
                    {
                        if (payItemInfo.GetDayCount() >= (int)payGoldLine.GetRowField(ExlField_Pay.Limit))
                        {
                            SetBtnIsActive(false);
                        }
                    }
                    else
                    {
                        PBArg3 arg3 = SdkforWin.testGetItem(thisPayID);
                        if (arg3 != null)
                        {
                            if (arg3.arg3 >= (int)payGoldLine.GetRowField(ExlField_Pay.Limit))
                            {
                                SetBtnIsActive(false);
                            }
                        }
                    }
                }

                // The Bouns_f bonus is added only while no purchase has been counted: the store's
                // all-time count below 1 when not test-buying, otherwise the test record's arg2
                // below 1. For example, Getgold 500 with Bouns_f 500 shows 1000 formatted,
                // followed by " G".
                int duoGiveGoldCount = 0;

                if (payItemInfo != null && !SdkforWin.isTestBuy)
                {
                    if (payItemInfo.GetAllCount() < 1)
                    {
                        if ((int)payGoldLine.GetRowField(ExlField_Pay.Bouns_f) > 0)
                        {
                            duoGiveGoldCount = (int)payGoldLine.GetRowField(ExlField_Pay.Bouns_f);
                        }
                    }
                }
                else
                {
                    PBArg3 arg3 = SdkforWin.testGetItem((int)payGoldLine.GetRowField(ExlField_Pay.PayID));
                    if (arg3 != null)
                    {
                        if (arg3.arg2 < 1)
                        {
                            if ((int)payGoldLine.GetRowField(ExlField_Pay.Bouns_f) > 0)
                            {
                                duoGiveGoldCount = (int)payGoldLine.GetRowField(ExlField_Pay.Bouns_f);
                            }
                        }
                    }
                }

                RewardNameNum.text = (weGetGoldCount + duoGiveGoldCount).ToQianFenHaoString() + " G";
                RewardDesLabel.text = string.Empty;
            }

            else
            {
                // Any other currency: the promotion is an in-game item bought with a resource. The
                // item type picks a plane, carrier or generic icon, and realCost holds the amount
                // that OnClickBuySPReward checks against the balance.
                CVIcon.gameObject.SetActive(false);
                ItemObj.gameObject.SetActive(false);
                PlaneIcon.gameObject.SetActive(false);
                itemID = ExlField_SaleRandom.GetSPItemId(promotionId);
                count = ExlField_SaleRandom.GetSPItemCount(promotionId);
                if (ExlField_Item.GetItemType(itemID) == (int)GoodsType.GoodsTypePlanepaper)
                {
                    PlaneIcon.gameObject.SetActive(true);
                    int planeId = ExlField_AirPlaneMake.GetMakePlaneID(itemID);
                    string res = ExlField_AirPlane.GetRes(planeId);
                    PlaneIcon.mainTexture = GameAssetCache.LoadTexture(res, true, true, true, true, true);
                }
                else if (ExlField_Item.GetItemType(itemID) == (int)GoodsType.GoodsTypeCVCard)
                {
                    CVIcon.gameObject.SetActive(true);
                    RewardDesLabel.text = ExlDataMgr.GetTranslation(ExlField_Item.GetItemDes(itemID));
                    int cvID = ExlField_Item.GetItemArg1(itemID);
                    string bodyRes = ExlField_CVData.GetBodyRes(cvID);
                    CVIcon.mainTexture = GameAssetCache.LoadTexture(bodyRes, true, true, true, true, true);
                }
                else
                {
                    // A description of "0" is treated as no description.
                    if (ExlField_Item.GetItemDes(itemID) != "0")
                    {
                        RewardDesLabel.text = ExlDataMgr.GetTranslation(ExlField_Item.GetItemDes(itemID));
                    }
                    else
                    {
                        RewardDesLabel.text = string.Empty;
                    }
                    ItemObj.gameObject.SetActive(true);
                    string itemRes = ExlField_Item.GetItemRes(itemID);
                    ItemIcon.mainTexture = GameAssetCache.LoadTexture(itemRes,true,true,true,true,true);
                }
                // When GetItemTypeState is true, the count goes into the item name and the suffix
                // reads x1. Otherwise the name is built with 0 and the suffix shows the count, so
                // a count of 5 gives "name x5".
                if (ExlField_Item.GetItemTypeState(itemID))
                {
                    RewardNameNum.text = ExlField_Item.GetItemName(itemID, count) + string.Format(" x{0}", "1");
                }
                else
                {
                    RewardNameNum.text = ExlField_Item.GetItemName(itemID, 0) + string.Format(" x{0}", count);
                }

                // Same discount rule as the pay branches, applied to the resource-priced buttons.
                if (originalAmount == -1 || originalAmount == 0)
                {
                    PayBuyOneBtn.SetActive(false);
                    PayBuyTwoBtn.SetActive(false);
                    ResBuyBtnOnePriceBtn.SetActive(true);
                    ResBuyBtnTwoPriceBtn.SetActive(false);
                    realCost = ExlField_SaleRandom.GetSPAmount(promotionId);
                    ResBuyOCurPrice.text = realCost.ToQianFenHaoString();
                }
                else
                {
                    PayBuyOneBtn.SetActive(false);
                    PayBuyTwoBtn.SetActive(false);
                    ResBuyBtnOnePriceBtn.SetActive(false);
                    ResBuyBtnTwoPriceBtn.SetActive(true);
                    ResBuyTOldPrice.text = ((int)ExlField_SaleRandom.GetSPOrginalAmount(promotionId)).ToQianFenHaoString();
                    realCost = ExlField_SaleRandom.GetSPAmount(promotionId);
                    ResBuyTCurPrice.text = realCost.ToQianFenHaoString();
                }
            }

            switch (curCurrency)
            {
                case 2:
                    ResBuyOIcon.spriteName = "ZY-uranium";
                    ResBuyTOIcon.spriteName = "ZY-uranium";
                    ResBuyTCIcon.spriteName = "ZY-uranium";
                    break;
                case 3:
                    ResBuyOIcon.spriteName = "ZY-electric";
                    ResBuyTOIcon.spriteName = "ZY-electric";
                    ResBuyTCIcon.spriteName = "ZY-electric";
                    break;
                case 4:
                    ResBuyOIcon.spriteName = "ZY-oil";
                    ResBuyTOIcon.spriteName = "ZY-oil";
                    ResBuyTCIcon.spriteName = "ZY-oil";
                    break;
                default:
                    ResBuyOIcon.spriteName = "TY-goldsmall";
                    ResBuyTOIcon.spriteName = "TY-goldsmall";
                    ResBuyTCIcon.spriteName = "TY-goldsmall";
                    break;
            }
        }

        /// <summary>
        /// Any promotion update closes the loading overlay. Ids 0 or -1 end the promotion, closing
        /// this window and any open confirmation box.
        /// </summary>
        void S2CPromotionUpdate(int promotionId)
        {
            LittleLoading.Close();
            if (promotionId == 0 || promotionId == -1)
            {
                OnCloseBtn();
            }
        }

        /// <summary>
        /// Disabling the button also greys its price label to about 0.557 in each channel; enabling
        /// the button restores white.
        /// </summary>
        void SetBtnIsActive(bool isActive)
        {
            if (PayBuyOneBtn != null)
            {
                PayBuyOneBtn.GetComponent<UIButton>().isEnabled = isActive;
            }

            if (PayBuyOCurPrice != null)
            {
                if (!isActive)
                {
                	PayBuyOCurPrice.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
                }
                else if (isActive)
                {
                	PayBuyOCurPrice.color = Color.white;
                }
            }
        }

        /// <summary>
        /// Currency 101 sends a pay check and waits for S2CPayCheck. Currency 100 goes straight to
        /// the SDK with the store product id, or the package goods id when no product exists.
        /// Currencies 1 to 4 check the matching local balance against realCost, and other codes do
        /// nothing.
        /// </summary>
        public void OnClickBuySPReward()
        {
            if (curCurrency == 101)
            {
                LittleLoading.Open(20f);
                GameSendMsg.SendC2SPayCheck(thisPayID);
            }
            else if (curCurrency == 100)
            {
                if (payItemInfo != null)
                {
                    SdkforWin.ThroughArgs(payItemInfo.GetProductID());
                }
                else
                {
                    SdkforWin.ThroughArgs(salePromotion.goodsId);
                }
            }
            else if (curCurrency == 1)
            {
                // A short balance pushes a message and stops. When RoleData[209] is non-zero, a
                // confirmation box calls SendMessage on confirm; otherwise the buy request is sent
                // at once. The same steps repeat for currencies 2 to 4.
                if (Singleton<Game>.Instance.ClientRoleInfo.gold < realCost)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
                    return;
                }
                if (Singleton<Game>.Instance.RoleData[209] != 0)
                {
                    mb = new MessageCase();
                    mb.Show(string.Format(ExlDataMgr.GetText(222), realCost.ToQianFenHaoString()), WorldUIMain.Instance.CenterCityUI, SendMessage, null, null, null, string.Empty, 0);
                }
                else
                {
                    SendMessage(null);
                }
            }
            else if (curCurrency == 2)
            {
                if (Game.LocalResMgr.GetLocalSilver() < realCost)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-10101);
                    return;
                }
                if (Singleton<Game>.Instance.RoleData[209] != 0)
                {
                    mb = new MessageCase();
                    mb.Show(string.Format(ExlDataMgr.GetText(2000200), realCost.ToQianFenHaoString()), WorldUIMain.Instance.CenterCityUI, SendMessage, null, null, null, string.Empty, 0);
                }
                else
                {
                    SendMessage(null);
                }
            }
            else if (curCurrency == 3)
            {
                if (Game.LocalResMgr.GetLocalWood() < realCost)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-10102);
                    return;
                }
                if (Singleton<Game>.Instance.RoleData[209] != 0)
                {
                    mb = new MessageCase();
                    mb.Show(string.Format(ExlDataMgr.GetText(2000218), realCost.ToQianFenHaoString()), WorldUIMain.Instance.CenterCityUI, SendMessage, null, null, null, string.Empty, 0);
                }
                else
                {
                    SendMessage(null);
                }
            }
            else if (curCurrency == 4)
            {
                if (Game.LocalResMgr.GetLocalStone() < realCost)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-10103);
                    return;
                }
                if (Singleton<Game>.Instance.RoleData[209] != 0)
                {
                    mb = new MessageCase();
                    mb.Show(string.Format(ExlDataMgr.GetText(2000219), realCost.ToQianFenHaoString()), WorldUIMain.Instance.CenterCityUI, SendMessage, null, null, null, string.Empty, 0);
                }
                else
                {
                    SendMessage(null);
                }
            }
        }

        /// <summary>
        /// Acts only for currency 101: after the check reply, the SDK purchase starts with the
        /// store product id, or else with the pay row's goods id.
        /// </summary>
        void S2CPayCheck(PBIntKeyValue info)
        {
            LittleLoading.Close();
            if (curCurrency == 101)
            {
                if (payItemInfo != null)
                {
                    SdkforWin.ThroughArgs(payItemInfo.GetProductID());
                }
                else if (payGoldLine != null)
                {
                    SdkforWin.ThroughArgs(payGoldLine.GetRowField(ExlField_Pay.Goods_ID).ToString());
                }
            }
        }

        /// <summary>
        /// The signature matches the message box callback; the argument is ignored and the buy
        /// request uses curPromotionId.
        /// </summary>
        void SendMessage(System.Object obj)
        {
            LittleLoading.Open(20f);
            GameSendMsg.SendC2SPromotionBuy(curPromotionId);
        }

        /// <summary>
        /// Any confirmation box is dismissed before the window closes, so it doesn't outlive the
        /// window.
        /// </summary>
        void OnCloseBtn()
        {
            if (mb != null)
            {
                mb.DisableMessageBox();
            }
            WorldUIMain.Instance.CloseWindowsBase();
        }
    }
//=============================================================================================
