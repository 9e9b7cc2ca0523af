/*
 * Displays one pay offer (an S2CPayReward) in an NGUI panel. InitData fills in the price labels,
 * the remaining-purchase count, a countdown, a background poster and one showcase chosen by the
 * offer's res type, then either a reward item list or a permanent-gift sub-panel. While the static
 * bol and this instance's own flag are both set, Update counts the countdown down. A purchase runs
 * Btn_Pay, which sends a server pay check; the reply comes back through S2CPayCheckEvent to
 * S2CPayCheck, which hands the product id to SdkforWin. Event handlers are attached in OnEnable
 * and removed in OnDisable, so only enabled panels react to refresh and pay-check replies.
 */
using System;
using UnityEngine;
using net_pb;

public class PayActivity : MonoBehaviour
{
    #region 属性s
    /// <summary>
    /// Wraps the same field that InitData assigns. Setting it only stores the reward and does not
    /// redraw any of the panel.
    /// </summary>
    public S2CPayReward CurPayReward
    {
        get { return _curPayReward; }
        set { _curPayReward = value; }

    }
    #endregion

    /// <summary>
    /// Holds the seconds left. InitData computes it, Update subtracts real frame time from it, and
    /// it is shown with the fraction cut off.
    /// </summary>
    public double times;//倒计时时间
    /// <summary>
    /// Static, so it is shared by every PayActivity instance. While it is true, each enabled
    /// instance whose own countdown is running counts its own times down in Update, and an
    /// instance that reaches zero stops only its own countdown.
    /// </summary>
    public static bool bol = false;
    /// <summary>
    /// Set only at the very end of InitData, so an offer that is outside its time window never
    /// starts counting. Update clears it once the whole seconds reach zero.
    /// </summary>
    private bool _countdownRunning = false;

    public Product_Pay payItemInfo;
    public GameObject[] _ActivityPanel;
    public UILabel CurPriceLabel;
    public UILabel oldPriceTxt;
    public UILabel PernanentPrice;
    public UILabel TimeLabel;
    public UILabel TotalGetGoldLab;

    //主界面优化
    public UILabel MainTypeText;
    public UILabel SubTypeText;

    public int indexNum;

    public GameObject StarParent;
    public UIGrid StarGrid;
    /// <summary>
    /// A pool of star sprites that GetFreeStar fills lazily, one slot at a time, and that
    /// SetStarByQualityOld reuses across calls.
    /// </summary>
    public UISprite[] _StarGridChilds= new UISprite[6];
    private GameObject _StarPrefab;



    private GameObject ItemListPrefab;
    private GameObject monthItemPrefab;
    private GameObject MouthRewardPrefab;

    //主界面优化
    public GameObject ItemListPanel;
    public GameObject ItemParents;
    public GameObject Fight_ItemParents;
    public GameObject Power_ItemParents;

    public GameObject pace;
    public PayOffObj OffObj;
    public UITexture BgTexture;

    public GameObject power;
    public GameObject airCraft;
    public GameObject CV;
    public GameObject fight;
    public GameObject Genius;
    public UITexture GeniusIcon;
    public UILabel bonusCount;
    public UITexture specialPlaneShow;//这是超级礼包飞机海报对应的贴图
   
    /// <summary>
    /// DownLoadAssetCallback compares these four names, case-insensitively, against each finished
    /// download to decide which texture slot should be reloaded.
    /// </summary>
    private string _CurrSpecialShowcv=string.Empty;//这是超级礼包CV对应的改变
    private string _CurrspecialShowPlane = string.Empty;//这是超级礼包飞机对应的改变
    private string _CurrBgTexture = string.Empty;//这是礼包背景，海报礼包上有，因为需要能够改变
    private string _currSpecialShowGenius = string.Empty;//这是超级礼包天赋对应的改变

    public UILabel LabelSaleTitle;
    private UIScrollView sView;

    private int _PayIndex;
    private int _bgp;
    private PBChargeActivity _chargeActivity;
    private S2CPayReward _curPayReward;
    public UIButton PayBtn;

    public UILabel PayLeftCount;

    public GameObject PermanentGiftParent;
    private PayPermanentGift PermanentGift;
    private PayPermanentGoldGift PermanentGoldGift;
    private string timeStr;
    private string priceStr;
    private bool isFinish;
    private CreateModelHelper _modelHelper;

    /// <summary>
    /// Pairs with OnDisable so that each enable adds exactly one handler for each event and each
    /// disable removes it again.
    /// </summary>
    void OnEnable()
    {        
        Singleton<Game>.Instance.OnUpdatePayActivityEvt += Refresh;
        Singleton<Game>.Instance.S2CPayCheckEvent += S2CPayCheck; 
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnUpdatePayActivityEvt -= Refresh;
        Singleton<Game>.Instance.S2CPayCheckEvent -= S2CPayCheck; 
    }

    void Awake()
    {
        // CreateGoldPackage instantiates ItemListPrefab, so it depends on this load having already
        // run.
        ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/Pay_Package");
        monthItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/PayActivityItemList");
    }

    void Start()
    {
       
    }

    void Update()
    {
        // Both flags must be set: bol is shared by all instances, while _countdownRunning belongs
        // to this panel only.
        if (bol == true && _countdownRunning)
        {
            times -= RealTime.deltaTime;
            // The cast truncates toward zero. For example, 0.7 seconds becomes 0 and stops the
            // countdown. The label is still written in this same frame and then keeps that last
            // value.
            if ((int)times <= 0)
            {
                _countdownRunning = false;
            }

            timeStr = DateTimeExtend.ToDayHourMinuteSecondString((int)times );
            TimeLabel.text = timeStr;
        }

    }

    private int curPayId;

    /// <summary>
    /// Replies for other offer ids are ignored. For a matching id, the whole PayUIS is
    /// reinitialised rather than just this panel.
    /// </summary>
    void Refresh(int id)
    {
        if (curPayId != id)
        {
            return;
        }
      
        PayUIS.Instance.Init();
        isFinish = false;
    }

    public void InitData(S2CPayReward payReward)
    {
        // The reward is stored before the null check, so a null reward clears the stored offer but
        // leaves every label as it was.
        _curPayReward = payReward;
        if (payReward == null)
        {
            return;
        }
        curPayId = payReward.id;// 获取当前ID 
         string s  = string.Empty;
		 payItemInfo= Game.PayMsg.getProductItem(payReward.goodsId);
         string sPrice = string.Empty;
        //设置右上角标题
        this.SetLabelSaleTitle(ExlDataMgr.GetText(int.Parse(payReward.rewardStatus)));

        try
        {


            //显示每个可以剩余次数
            int PayLeftCount_ = Game.PayMsg.GetLeftCount(_curPayReward);

            if (PayLeftCount_ <= 0)
            {
                if (PayLeftCount != null)
                {
                    PayLeftCount.text = string.Empty;
                }
            }
            else
            {
                if (PayLeftCount != null)
                { 
                    PayLeftCount.text = string.Format(ExlDataMgr.GetText(2001334), PayLeftCount_);
                }
            }
        }
        catch 
        {
            GameDebug.Log("PayLeftCount error");
        }

        if (payItemInfo != null)
        {
            sPrice = payItemInfo.GetFormat_Price();
            // Removes digits (48 to 57) and '.' (46), which keeps only the currency prefix. For
            // example, "US$4.99" becomes "US$". The old price is then the price times payShould
            // divided by 1,000,000, with two decimals: 4.99 with "2000000" gives "US$9.98".
            for (int i = 0; i < sPrice.Length; i++)
            {
                int charCode = sPrice[i];
                if ((charCode >= 48 && charCode <= 57) || charCode == 46)
                {
                    continue;
                }
                s += sPrice[i];
            }
            oldPriceTxt.text = s + String.Format("{0:f2}", payItemInfo.GetPrice() * (float.Parse(payReward.payShould) / 1000000.0f));
        }
        else
        {
            // Without a product entry, the price is built from the reward's own pay string. The
            // same stripping leaves "US$", and the old price is computed from pay and payShould in
            // the same way.
            sPrice = string.Format("US${0}", payReward.pay);
            for (int i = 0; i < sPrice.Length; i++)
            {
                int charCode = sPrice[i];
                if ((charCode >= 48 && charCode <= 57) || charCode == 46)
                {
                    continue;
                }
                s += sPrice[i];
            }
            float pay1 = float.Parse(payReward.pay);
            float pay2=float.Parse(payReward.payShould);
            oldPriceTxt.text = s + string.Format("{0:f2}", pay1 * (pay2 / 1000000.0f));
        }
        // priceStr keeps the full price text for Btn_PayToPopuForWindow, which uses it when no
        // product entry exists.
        CurPriceLabel.text = sPrice;
        priceStr = sPrice;

        //根据情况设置当前价格
        if (_curPayReward.specialGoods == (int)PayRewardEnum.SpecialGoods_Diamond)
        {
            if (PernanentPrice != null)
            {
                PernanentPrice.text = sPrice;
            }

            CurPriceLabel.gameObject.SetActive(false);
            oldPriceTxt.gameObject.SetActive(false);

        }
        else
        {
            if (PernanentPrice != null)
            {
                PernanentPrice.text = string.Empty;
            }
            CurPriceLabel.gameObject.SetActive(true);
            oldPriceTxt.gameObject.SetActive(true);
        }

        int rewardCnd = payReward.rewardCnd;
        // All three times are second counts parsed from strings. If now is outside the window from
        // start to end, the method returns here. The price labels are then already set, but the
        // showcase, lists, pay button and countdown keep whatever an earlier call left.
        long NowTime = long.Parse(PayAcvitityList.xDateSeconds());
        long BeginTime = long.Parse(PayAcvitityList.endDateSeconds(payReward.startingTime));
        long EndeTime = long.Parse(PayAcvitityList.endDateSeconds(payReward.rewardTs));
        // Converts hours to seconds; for example, rewardHour 24 gives 86400.
        long diffTime = payReward.rewardHour * 3600;
        if (NowTime > EndeTime || NowTime < BeginTime)
        {
            return;
        }
        // When rewardCnd is 0, the countdown runs to the offer end. For example, an end of 1000
        // with now at 400 gives 600 seconds.
        if (rewardCnd == 0)
        {
            //现在时间-商品结束时间=相距商品结束时间
            times = double.Parse(PayAcvitityList.endDateSeconds(payReward.rewardTs)) - double.Parse(PayAcvitityList.xDateSeconds());
        }
        else
        {

            // Otherwise the deadline is a start time plus rewardHour, capped at the offer end. For
            // example, start 1000 with 1 hour gives 4600. An end of 4000 caps that, so times is
            // 4000 minus now; an end of 10000 gives 4600 minus now. Test purchases take the start
            // time from SdkforWin instead of from the product.
            if (SdkforWin.isTestBuy)
            {
                int diffTime_1 = SdkforWin.testRewardGetItem(payReward.id);
                long testTime = diffTime_1 + diffTime;
                if (testTime > EndeTime)
                {
                    times = EndeTime - NowTime;
                }
                else if (testTime <= EndeTime)
                {
                    times = testTime - NowTime;
                }
            }
            else
            {
                Product_Pay sfCurIapProd = Game.PayMsg.getProductItem(payReward.goodsId);
                // A missing product counts down to the offer end.
                long diffTime_1 = sfCurIapProd != null ? sfCurIapProd.GetCND_Start_time() + diffTime : EndeTime;
                if (diffTime_1 > EndeTime)
                {
                    times = EndeTime - NowTime;
                }
                else if (diffTime_1 <= EndeTime)
                {
                    times = diffTime_1 - NowTime;
                }
            }
        }

        //海报
        if (OffObj != null)
        {
            OffObj.Init(payReward.payShould);
        }
        // An empty picShow or "0" hides the poster. With a '|', only the first part is used, so
        // "bg_a|bg_b" loads "bg_a". If the texture still has to download, DownLoadAssetCallback
        // applies it later.
        if (!string.IsNullOrEmpty(payReward.picShow) && payReward.picShow != "0")
        {
            BgTexture.gameObject.SetActive(true);
            if (payReward.picShow.Contains("|"))
            {
                _CurrBgTexture = payReward.picShow.Split('|')[0];
            }
            else
            {
                _CurrBgTexture = payReward.picShow;
            }
            if (!string.IsNullOrEmpty(_CurrBgTexture))
            {
                BgTexture.mainTexture = GameAssetCache.LoadTexture(_CurrBgTexture, true, true, true, true, true, null, DownLoadAssetCallback);
            }
            BgTexture.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
        else
        {
            BgTexture.gameObject.SetActive(false);

        }

        #region
        // Every showcase object is hidden first so that only the one matching this type shows. A
        // type that no case handles leaves all of them hidden and keeps ImageISCanClick from the
        // previous call.
        int type = int.Parse(payReward.res);
        airCraft.SetActive(false);
        CV.SetActive(false);
        fight.SetActive(false);
        power.SetActive(false);
        pace.SetActive(false);
        Genius.SetActive(false);
        if (PermanentGoldGift != null)
        {
            PermanentGoldGift.gameObject.SetActive(false);
        }

        specialPlaneShow.gameObject.SetActive(false);

        ItemListPanel.SetActive(true);
        // The RongYao case mirrors the background 180 degrees around Y. Resetting the rotation
        // here stops a reused panel from staying mirrored for other types.
        BgTexture.transform.localEulerAngles = new Vector3(0, 0, 0);

        switch (type)
        {
            case (int)PayRewardEnum.StarKing_JiGun:
                {
                    //新手战力礼包
                    fight.SetActive(true);
                    ImageISCanClick = false;
                    break;
                }
            case (int)PayRewardEnum.StarKing_RongYao:
                {
                    power.SetActive(true);
                    ImageISCanClick = false;
                    BgTexture.transform.localEulerAngles = new Vector3(0, 180, 0);
                    break;
                }
            // A carrierR of "0" means there is no model to show, which also turns off
            // click-through. Otherwise the model helper is created once under CV and reused, and
            // the star row follows the CV quality found through its image id.
            case (int)PayRewardEnum.StarKing_HuangJiao:
            case 7:
                {
                    ImageISCanClick = true;
                    if (payReward.carrierR=="0")
                    {
                        ImageISCanClick = false;
                    }
                    else
                    {
                        CV.SetActive(true);
                        StarParent.SetActive(true);
                        if (_modelHelper == null)
                        {
                            GameObject modelPrefab = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper") as GameObject;
                            GameObject go = NGUITools.AddChild(CV, modelPrefab);
                            _modelHelper = go.GetComponent<CreateModelHelper>();
                        }
                        _modelHelper.CreateOrRefresh(payReward.carrierR);
                        int cvImgId = ExlField_CVData.GetCVImageID(int.Parse(payReward.carrierR));
                        ExlRow row = ExlDataMgr.CVData.GetRowById(cvImgId);
                        SetStarByQualityOld((int)row.GetRowField(ExlField_CVData.CVQuality_New));
                    }
                    break;
                }
            // carrierR doubles as the poster texture name here. The first reward entry, in the
            // form "id:count", provides the plane id used for the star count. coordinate must be
            // exactly three integers such as "10,-20,0"; anything else puts the poster at the
            // origin.
            case (int)PayRewardEnum.StarKing_LanYao://飞机
                {
                    ImageISCanClick = true;
                    if (payReward.carrierR == "0")
                    {
                        ImageISCanClick = false;
                    }
                    else
                    {
                        airCraft.SetActive(true);
                        StarParent.SetActive(true);
                        specialPlaneShow.gameObject.SetActive(true);
                        _CurrspecialShowPlane = payReward.carrierR;
                        specialPlaneShow.mainTexture = GameAssetCache.LoadTexture(_CurrspecialShowPlane, true, true, true, true, true, null, DownLoadAssetCallback);
                        specialPlaneShow.MakePixelPerfect();

                        string[] _info = payReward.reward.Split(',');
                        string[] _itemInfo = _info[0].Split(':');

                        if (_itemInfo.Length == 2)
                        {
                            int starCount = ExlField_AirPlane.GetPlaneStartCount(int.Parse(_itemInfo[0]));
                            PlaneStarsManager.AddPlanStars(starCount, 28, StarGrid.gameObject, new Vector2(0, 70), 1f);
                        }

                        string[] coordinate_info = payReward.coordinate.Split(',');
                        if (coordinate_info != null && coordinate_info.Length == 3)
                        {
                            Vector3 coordinate = new Vector3(int.Parse(coordinate_info[0]), int.Parse(coordinate_info[1]), int.Parse(coordinate_info[2]));
                            specialPlaneShow.transform.localPosition = coordinate;
                            specialPlaneShow.transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                        else
                        {
                            specialPlaneShow.transform.localPosition = Vector3.zero;
                            specialPlaneShow.transform.localScale = new Vector3(1f, 1f, 1f);
                        }
                    }

                    break;
                }
            // Shows the runway object only; it is never clickable.
            case (int)PayRewardEnum.StarKing_HongYao://跑道
                {
                    pace.SetActive(true);
                    ImageISCanClick = false;
                    break;
                }
            // The genius icon is shown and loaded even when carrierR is "0"; that value only
            // disables clicking.
            case (int)PayRewardEnum.StarKing_ZiYao://天赋
                {
                    ImageISCanClick = true;
                    if (_curPayReward.carrierR == "0")
                    {
                        ImageISCanClick = false;
                    }
                    Genius.SetActive(true);
                    _currSpecialShowGenius = payReward.carrierR;
                    GeniusIcon.mainTexture = GameAssetCache.LoadTexture(_currSpecialShowGenius, true, true, true, true, true, null, DownLoadAssetCallback);
                    break;
                }
        }
        #endregion

        #region 设置信息
        // Diamond and both month-card offers use a permanent-gift sub-panel instead of the item
        // list. The total gold is getgold times 31, so 100 shows as 3100 formatted by
        // GameCoinUtil. A reward with several entries, or any free month card, uses the full gift
        // panel; a single entry uses the gold-only panel.
        if (payReward.specialGoods == (int)PayRewardEnum.SpecialGoods_Diamond
            || payReward.specialGoods == (int)PayRewardEnum.SpecialGoods_MonthCard
            || payReward.specialGoods == (int)PayRewardEnum.SpecialGoods_MonthCard_FREE)
        {
            MainTypeText.gameObject.SetActive(false);
            ItemListPanel.SetActive(false);

            bonusCount.text = ExlDataMgr.GetText(2000215);
            TotalGetGoldLab.text = GameCoinUtil.ToQianFenHaoString( payReward.getgold * 31);
          string[] strarr= payReward.reward.Split(',');
          if (strarr.Length > 1 || payReward.specialGoods == (int)PayRewardEnum.SpecialGoods_MonthCard_FREE)
          {
              AddPermanentGift(payReward.reward, payReward.picShow, payReward.getgold, (PayRewardEnum)payReward.specialGoods);
          }
          else
          {
              TotalGetGoldLab.gameObject.SetActive(true);
               AddPermanentGoldGift(payReward.reward,payReward.getgold, (PayRewardEnum) payReward.specialGoods);
               bonusCount.gameObject.SetActive(false);
            }
            PayBtn.transform.localPosition=new Vector3(99,-225,0);
        }
        else
        {
            // All other offers use the heading and item-list layout. Any permanent-gift panels
            // left over from an earlier special offer are hidden below.
            string mainTxt = ExlDataMgr.GetTranslation(payReward.heading);
            if (string.IsNullOrEmpty(mainTxt))
            {
                MainTypeText.gameObject.SetActive(false);
            }
            else
            {
                MainTypeText.gameObject.SetActive(true);
                MainTypeText.text = mainTxt;

            }
            PayBtn.transform.localPosition=new Vector3(14,-260,0);
            SubTypeText.text = ExlDataMgr.GetText(int.Parse(payReward.rewardText));  
            if (PermanentGoldGift != null)
            {
                PermanentGoldGift.gameObject.SetActive(false);
            }
            if (PermanentGift != null)
            {
                PermanentGift.gameObject.SetActive(false);
            }
            if (payReward.getgold > 0)
            {
                TotalGetGoldLab.gameObject.SetActive(true);
                TotalGetGoldLab.text = string.Format(ExlDataMgr.GetText(2000495), GameCoinUtil.ToQianFenHaoString( payReward.getgold));
            }

            int bonus = payReward.rewardBonus;
            if (bonus > 0)
            {
                bonusCount.text = GameCoinUtil.ToQianFenHaoString(bonus) + " " + ExlDataMgr.GetText(10407);
            }
            else
            {
                bonusCount.text = string.Empty;
            }

            // JiGun and RongYao fill their own parents, and every other type uses ItemParents.
            // Packages are built only when the parent has no children, so repeated InitData calls
            // do not add duplicates.
            if (type == (int)PayRewardEnum.StarKing_RongYao || type == (int)PayRewardEnum.StarKing_JiGun)
            {
              
                MainTypeText.transform.localPosition = new Vector3(95, 55, 0);
                bonusCount.transform.localPosition=new Vector3(121,-49,0);
                bonusCount.width = 340;
                PayLeftCount.transform.localPosition=new Vector3(-3,-40,- 550);

                ItemListPanel.SetActive(false);
                if (type == (int)PayRewardEnum.StarKing_JiGun)
                {
                    //战力包
                    if(Fight_ItemParents.transform.childCount == 0)
                    CreateGoldPackage(payReward.reward, Fight_ItemParents);
                }
                else
                {
                    //纯金包
                    if (Power_ItemParents.transform.childCount == 0)
                    CreateGoldPackage(payReward.reward, Power_ItemParents);
                }
            }
            else
            {
                MainTypeText.transform.localPosition = new Vector3(0, 110, -550);
                SubTypeText.transform.localPosition=new Vector3(-15,-315,0);
                PayLeftCount.transform.localPosition=new Vector3(210,-40,-550);
                bonusCount.gameObject.SetActive(false);
                ItemListPanel.SetActive(true);
                if (ItemParents.transform.childCount == 0)
                {
                    CreateGoldPackage(payReward.reward, ItemParents);
                }
            }
        }
        #endregion

        // Reached only for offers inside their time window. Setting the static bol lets every
        // instance whose own flag is set count down.
        PayBtn.isEnabled = true;
        bol = true;
        _countdownRunning = true;
       
    }

    /// <summary>
    /// Uses the same lazy creation under CV as the CV showcase case and shares the same
    /// _modelHelper instance with it.
    /// </summary>
    private void setShipShowModel(string strResId)
    {
        if (_modelHelper == null)
        {
            GameObject newPrefab = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper") as GameObject;
            GameObject go = NGUITools.AddChild(CV, newPrefab);
            _modelHelper = go.GetComponent<CreateModelHelper>();
        }
        _modelHelper.CreateOrRefresh(strResId);
    }
  

    /// <summary>
    /// Activates qualityOld stars, taking each one from GetFreeStar. For example, 3 turns on three
    /// stars. hideInactive makes the grid skip inactive stars when it repositions.
    /// </summary>
    public void SetStarByQualityOld(int qualityOld)
    {
        if (StarGrid == null)
        {
            return;
        }

        UISprite _Star = null;
        for (int i = 0; i < qualityOld; i++)
        {
            _Star = GetFreeStar();
            if (_Star != null && !_Star.gameObject.activeSelf)
            { 
                    _Star.gameObject.SetActive(true);
            }
        }

        if (!StarGrid.hideInactive)       
            StarGrid.hideInactive = true;
        StarGrid.Reposition();
    }

    /// <summary>
    /// Returns the first inactive pooled star. At the first empty slot, the scan stops, and i
    /// records that index so a newly instantiated star can be stored there. The star prefab is
    /// loaded once and then kept.
    /// </summary>
    UISprite GetFreeStar()
    {
        int i = 0;
        for (int j = 0; j < _StarGridChilds.Length; j++)
        {
            i = j;
            if (_StarGridChilds[j] == null)
            {
                break;
            }
            else if(!_StarGridChilds[j].gameObject.activeSelf)
            {
                return _StarGridChilds[j];
            }
        }

        if(_StarPrefab==null)
        {
            _StarPrefab=GameAssetCache.LoadPrefab("Prefabs/Base/CVBaseStarsPrefab") as GameObject;
        }
        
        GameObject go=NGUITools.AddChild(StarGrid.gameObject,_StarPrefab);
        if(go==null)
        {
            return null;
        }

        UISprite _Star=go.GetComponent<UISprite>();
        if (i > _StarGridChilds.Length - 1)
        { 
            return null;
        }
        _StarGridChilds[i] = _Star;
        return _StarGridChilds[i];
    }

    /// <summary>
    /// 添加永久金矿礼包
    /// </summary>
    /// <param name="rewards">永久的奖励</param>
    /// <param name="onedaygold">一天的金矿数量</param>
    private void AddPermanentGoldGift(string rewards,int onedaygold, PayRewardEnum rewardtype)
    {

        // Hides the full gift panel so that only one of the two permanent panels shows. The gold
        // panel is instantiated under PermanentGiftParent on first use and reused after that.
        if (PermanentGift != null)
        {
            PermanentGift.gameObject.SetActive(false);
        }

        if (PermanentGoldGift == null)
        {
            GameObject go = GameAssetCache.LoadPrefab("Prefabs/Pay/PayPermanentGoldGift") as GameObject;
            PermanentGoldGift = NGUITools.AddChild(PermanentGiftParent, go).GetComponent<PayPermanentGoldGift>();
        }
        if (PermanentGoldGift != null)
        {
            if (!PermanentGoldGift.gameObject.activeSelf)
            {
                PermanentGoldGift.gameObject.SetActive(true);
            }
            PermanentGoldGift.InitPayPermanentGoldGift(rewards,onedaygold,rewardtype);
        }
    }

    /// <summary>
    /// 添加永久礼包
    /// </summary>
    /// <param name="rewards"></param>
    private void AddPermanentGift(string rewards,string rewardsPic,int getgold,PayRewardEnum rewardtype)
    {
        // Mirrors AddPermanentGoldGift: the full panel is created once, reused, and shown, while
        // the gold-only panel is hidden. It also shows bonusCount and hides the total-gold label.
        if (PermanentGift == null)
        {
            GameObject go = GameAssetCache.LoadPrefab("Prefabs/Pay/PayPermanentGift") as GameObject;
            PermanentGift = NGUITools.AddChild(PermanentGiftParent, go).GetComponent<PayPermanentGift>();
        }
        if (PermanentGift != null)
        {
            if (!PermanentGift.gameObject.activeSelf)
            {
                PermanentGift.gameObject.SetActive(true);
            }
            PermanentGift.InitPayPermanentGift(rewards, rewardsPic,getgold,rewardtype);
        }
        
        if (PermanentGoldGift != null)
        {
            PermanentGoldGift.gameObject.SetActive(false);
        }

        bonusCount.gameObject.SetActive(true);
        TotalGetGoldLab.gameObject.SetActive(false);
    }
    /// <summary>
    /// Several slots may share a name, so each match is reloaded through LoadTexture, which passes
    /// this method again as the callback.
    /// </summary>
    private void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();

        if(_CurrspecialShowPlane.ToLower() ==assetName)
        {
            specialPlaneShow.mainTexture = GameAssetCache.LoadTexture(_CurrspecialShowPlane, true, true, true, true, true, null, DownLoadAssetCallback);
            specialPlaneShow.MakePixelPerfect();
        }
        if (_CurrBgTexture.ToLower() == assetName)
        {
            BgTexture.mainTexture = GameAssetCache.LoadTexture(_CurrBgTexture, true, true, true, true, true, null, DownLoadAssetCallback);
        }

        if (_currSpecialShowGenius.ToLower() == assetName)
        {
            GeniusIcon.mainTexture = GameAssetCache.LoadTexture(_currSpecialShowGenius, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// Builds at most the first three comma-separated entries, each in the form "id:count". Each
    /// package is named from its id part. The parent must carry a UITable for the final reposition.
    /// </summary>
    void CreateGoldPackage(string Reward,GameObject parent)
    {
        string[] _Rewards = Reward.Split(',');
        int i = 0;
        foreach (string _reward in _Rewards)
        {
            i++;
            if (i > 3) break;
            GameObject package = NGUITools.AddChild(parent, ItemListPrefab);
            package.name = "PayPackage" + string.Format("{0:d3}", _reward.Split(':')[0]);
            Paypackage_info PackageInfo = package.GetComponent<Paypackage_info>();
            PackageInfo.InitItemList(_reward,145, null);
        }
        parent.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Expects three panels. Index 0, 1 or 2 shows that panel and hides the other two. Any other
    /// index only activates that element.
    /// </summary>
    private void SetActivePabel(int PayIndex)
    {

        _ActivityPanel[PayIndex].SetActive(true);
        if (PayIndex == 0)
        {
            _ActivityPanel[PayIndex + 1].SetActive(false);
            _ActivityPanel[PayIndex + 2].SetActive(false);
        }
        else if (PayIndex == 1)
        {
            _ActivityPanel[PayIndex - 1].SetActive(false);
            _ActivityPanel[PayIndex + 1].SetActive(false);
        }
        else if (PayIndex == 2)
        {
            _ActivityPanel[PayIndex - 1].SetActive(false);
            _ActivityPanel[PayIndex - 2].SetActive(false);

        }

    }

    #region 按钮
    /// <summary>
    /// List dragging is turned off while the popup is open, and the popup re-enables it through
    /// setPayactivityListDrag. If the window fails to open, the method returns before dragging is
    /// touched.
    /// </summary>
    public void Btn_PayToPopuForWindow()
    {
        ComponentBase Window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayPopupPayUI");
        if (Window == null)
        {
            return;
        }
        if (PayAcvitityList.Instance != null)
        {
            PayAcvitityList.Instance.DragBol = false;
        }
        Pay_ToPopup PayToPopup = (Pay_ToPopup)Window;
        if (payItemInfo != null)
        {
            PayToPopup.PayGetChargeActivityResp(_curPayReward, payItemInfo.GetFormat_Price(), setPayactivityListDrag,this);
        }
        else
        {
            PayToPopup.PayGetChargeActivityResp(_curPayReward, priceStr, setPayactivityListDrag, this);
        }
    }

    private float delatTime = 0;
    private bool isClickBuy;
    /// <summary>
    /// The button stays disabled after this; it becomes enabled again only on the next InitData.
    /// The loading indicator closes when S2CPayCheck receives any reply.
    /// </summary>
    public void Btn_Pay()
    {
        delatTime = 40f;
        isClickBuy = true;
        PayBtn.isEnabled = false;
        LittleLoading.Open(20f);
        GameSendMsg.SendC2SPayCheck(curPayId);
    }

    /// <summary>
    /// Closes the loading indicator for every reply, including replies for other offer ids. For
    /// this offer, a value of 1 shows message -10017 and stops there. Any other value starts the
    /// SDK purchase with the product id, or with goodsId when no product entry exists.
    /// </summary>
    void S2CPayCheck(PBIntKeyValue info)
    {
        LittleLoading.Close();
        if (info == null)
        {
            return;
        }
        if (info.key == curPayId)
        {
            if (info.value == 1)
            { 
                //超过此次购买的i限制 不能购买
                Singleton<MessageTotalMgr>.Instance.PushMessage(-10017, false);
            }
            else
            {
                //可以购买
                if (payItemInfo != null)
                {
                    SdkforWin.ThroughArgs(payItemInfo.GetProductID());
                }
                else
                {
                    SdkforWin.ThroughArgs(_curPayReward.goodsId);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 设置支付礼包上方标题
    /// </summary>
    /// <param name="label"></param>
    public void SetLabelSaleTitle(string label)
    {
        // The text is assigned even when it is about to be hidden.
        GUIDebugger.AddDebugString("Pay Activeity . SetLabelScaleTitle : " + label);

        if (LabelSaleTitle == null)
        {
            return;
        }
        LabelSaleTitle.text = label;
        if (string.IsNullOrEmpty(label) || label =="0" || label == "-1")
        {
            LabelSaleTitle.gameObject.SetActive(false);
        }
        else
        {
            LabelSaleTitle.gameObject.SetActive(true);
        } 
    }

    /// <summary>
    /// Handed to the popup as its callback so that list dragging resumes once the popup is done.
    /// </summary>
    void setPayactivityListDrag()
    {
        if (PayAcvitityList.Instance != null)
        {
            PayAcvitityList.Instance.DragBol = true;
        }
    }

    /// <summary>
    /// Set by the showcase switch in InitData and read by OnClick.
    /// </summary>
    private bool ImageISCanClick;

    /// <summary>
    /// Reads the item id from the first reward entry; a negative id does nothing. Item types 62 to
    /// 64 and 68 open the genius detail window, group 10 opens a level-1 CV preview, and group 9
    /// opens a level-1 plane preview.
    /// </summary>
    public void OnClick()
    {
        if(ImageISCanClick ==false)
        {
            return;
        }
        string item_id = _curPayReward.reward.Split(',')[0].Split(':')[0];
        int itemID = int.Parse(item_id);
        if (itemID < 0)
        {
            return;
        }
      
        int type_ = ExlField_Item.GetItemType(itemID);
        //天赋书
        if (type_ >= 62 && type_ <= 64 || type_ == 68)
        {
            ComponentBase Window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHeroItemDetailUI");

            PowerAreaOtherHeroDetailUI Pad = (PowerAreaOtherHeroDetailUI)Window;
            int posID = ExlField_Item.GetItemArg1(itemID);
            int Level = ExlField_Item.GetItemArg2(itemID);
            int type = ExlField_Item.GetItemArg3(itemID);
            // Types 64 and 68 override the level, and for those levels the value passed as achieve
            // comes from the QuaTier column of the row. Type 62 and 63 use GetPointByLevel
            // instead.
            if (type_ == 64)
            {
                Level = 40;
            }
            if (type_ == 68)
            {
                Level = 45;
            }
            ExlRow Item_ = null;
            double achieve = 0;
            if (type_ == 62)
            {
                Item_ = ExlField_GeniusGrow.GetRowByLine(type);
            }
            if (type_ == 63 || type_ == 64)
            {
                Item_ = ExlField_GeniusGrow.GetRowByQuaTier(type);
            }
            if (type_ == 68)
            {
                Item_ = ExlField_GeniusGrow.GetRowByQuaTier(Level);
            }
            if (Level == 45 && Item_ != null)
            {
                achieve = (int)Item_.GetRowField(ExlField_GeniusGrow.QuaTier);
            }
            else if (Level == 40 && Item_ != null)
            {
                achieve = (int)Item_.GetRowField(ExlField_GeniusGrow.QuaTier);
            }
            else
            {
                achieve = ExlField_GeniusGrow.GetPointByLevel(Item_, Level);
            }
            Pad.InitPowerAreaHeroDetailUI(posID, Level, achieve);
            if (type_ == 64 || type_ == 68)
            {
                Pad.ShowItemHero();
            }
        }
        else
        {
            int group_ = ExlField_Item.GetItemGroup(itemID);
            if (group_ == 10)
            {
                //CV
                int resID =ExlField_Item.GetItemArg1(itemID);
                // An id of 0 passes the earlier negative check, so this condition is what excludes
                // it.
                if (itemID > 0)
                {
                    S2CAirCraftCarrier info = new S2CAirCraftCarrier();
                    info.exp = 0;
                    info.infoId = resID;
                    info.level = 1;
                    info.colorQuality = 1;
                    ComponentBase Window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesOtherPanel");
                    CVDesOtherPanel Pad = (CVDesOtherPanel)Window;
                    Pad.Init(info, true);
                }
            }
            else if (group_ == 9)
            {
                //飞机
                ComponentBase Window =WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirItemInfoUI");
                AirInfoUI Pad = (AirInfoUI)Window;
                // Builds a level-1 item with its plane data to stand in for an owned plane, so
                // that the info window can display it.
                PBItem item = new PBItem();
                PBPlaneInfo plane = new PBPlaneInfo();
                plane.level = 1;
                plane.plane_id = itemID;
                item.item_id = itemID;
                item.plane = plane;
                ExlRow planeRow = ExlDataMgr.AirPlane.GetRowById(itemID);
                Pad.InitAirInfoState(item, planeRow, 0, false, true);
                Pad.SetInfoShow();
                Pad.setCheckDecBtn(true);
                WorldUIMain.Instance.HideWeakGuide();
            }
        }
    }
}
