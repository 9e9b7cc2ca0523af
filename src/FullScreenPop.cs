/*
 * Shows a full-screen paid offer for one pay id. InitData looks up the server's reward record and
 * fills the price, discount, gold, bonus and sale labels. It picks one showcase object from the
 * record's res field, lays out up to three reward items from a reused pool and starts a countdown.
 * Update counts that timer down each frame and closes the popup at zero; on the frames after
 * InitData it also re-parents ChangeTransform. Btn_Pay sends a pay check, and S2CPayCheck,
 * subscribed only while the component is enabled, either pushes a message or passes a product id
 * to SdkforWin.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class FullScreenPop : ComponentBase
{

    public GameObject[] HalloweenSpr;
    public GameObject[] InterchangeableSpr;
    public GameObject FullScreenPopPrefab;

    public GameObject pace;
    public Paypackage_info[] PaceItemShows;
    public UITexture BgTexture;

    public GameObject OffObj;
    public UILabel OffValueLab;

    public GameObject fight;
    public GameObject cv;
    public GameObject aircraft;
    public GameObject power;
    public GameObject Genius;
    public UITexture GeniusIcon;

    public UILabel goldText;
    public UILabel oldPriceText;
    public UILabel PriceText;
    public UILabel BonusText;
    public UILabel timeText;
    public UILabel CallToActionText;
    public UILabel titleText;
    public UILabel saleText;
    public Product_Pay payItemInfo;

    public GameObject ItemParents;
    public GameObject TopPanel;
    public UITexture specialShowPlane;
    public Transform ChangeTransform;
    public UISprite BackObj;
    public Transform TopTransform;
    public Transform BottomTransforml;
    public UIButton PayBtn;
    public CVDesPanel CVDesObj;
    /// <summary>
    /// Created on the first carrier showcase (res 3 or 7) as a child of cv and reused by later
    /// InitData calls.
    /// </summary>
    private CreateModelHelper _modelHelper;
    private int curPayId;
    /// <summary>
    /// Countdown switch for Update; InitData turns it on after Times is set, and closing turns it
    /// off.
    /// </summary>
    private bool bol = false;
    /// <summary>
    /// Remaining offer time in seconds; Update lowers it by real frame time.
    /// </summary>
    private double Times;
    private string TimeStr;
    private GameObject ItemListPrefab;
    private net_pb.S2CPayReward fullScreenPayReward;

    /// <summary>
    /// Price text shown on PayBtn, kept so the detail window can get it when no product record
    /// exists.
    /// </summary>
    private string priceStr;

    /// <summary>
    /// Set by InitData so Update re-parents ChangeTransform while setPositionIndex stays below 2.
    /// </summary>
    private bool setPosition = false;
    private int setPositionIndex = 0;
    private string HalloweenSprStr = "Textures/Pay/CZDT_wanshengjie_01";

    private string _CurrSpecialShowcv = string.Empty;
    private string _CurrspecialShowPlane = string.Empty;
    private string _CurrBgTexture = string.Empty;
    private string _currSpecialShowGenius=string.Empty;
    /// <summary>
    /// Pool of reward item views under ItemParents; inactive entries are free for reuse by
    /// GetFreeList.
    /// </summary>
    private List<Paypackage_info> totalList = new List<Paypackage_info>();

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so each enable adds exactly one handler and a
        // disabled popup gets no pay replies.
        Singleton<Game>.Instance.S2CPayCheckEvent += S2CPayCheck;
        SetBtnPosition();
    }

    void OnDisable()
    {
       Singleton<Game>.Instance.S2CPayCheckEvent -= S2CPayCheck;
    }

    private void SetBtnPosition()
    {
        // Taller screens get a higher button. For example, 2400x1080 gives 2.22, so y is -230;
        // 1920x1080 gives 1.78, also -230; 1024x768 gives 1.33, so y is -340.
        if ((Screen.height / (float)Screen.width) >= 1.6f)
            PayBtn.transform.localPosition = new Vector3(0, -230f, 0);
        else
            PayBtn.transform.localPosition = new Vector3(0, -340f, 0);
    }

    void Awake()
    {
        // The list item prefab that GetFreeList instantiates when the pool has no free entry.
        ItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Pay/PayPopupPayUIFullScreenList", false, true, true) as GameObject;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (bol)
        {

            Times -= RealTime.deltaTime;
            TimeStr = DateTimeExtend.ToDayHourMinuteSecondString((int)Times);
            // The text is rebuilt every frame from the whole seconds left, so the label ticks once
            // a second.
            timeText.text = string.Format(ExlDataMgr.GetText(2905), TimeStr); ;
            // The cast truncates toward zero, so 0.7 seconds left already counts as expired and
            // closes the popup.
            if (((int)Times) <= 0)
            {
                Times = 0;
                Btn_ClickClosePayToPopup();
            }
        }
        if (setPosition)
        {
            setPositionIndex++;
            // The counter is not reset in InitData, so the first InitData gets two layout frames
            // and later calls get one.
            if (setPositionIndex >= 2)
            {
                setPosition = false;
            }

            // The layout is read in Update, not in InitData, so it uses BackObj's height as it
            // stands on those frames. Heights above 972 hang ChangeTransform under TopTransform;
            // the rest go under BottomTransforml.
            if (BackObj.height > 972f)
            {

                ChangeTransform.parent = TopTransform;
                ChangeTransform.localPosition = new Vector3(0, -429, 0);
            }
            else
            {
                ChangeTransform.parent = BottomTransforml;
                ChangeTransform.localPosition = new Vector3(0, 535, 0);
            }
        }
    }

    public void InitData(int payID)
    {
        // These two are set before the early returns, so Btn_Pay still sends this id even when no
        // reward record was found.
        setPosition = true;
        curPayId = payID;
        if (Game.PayMsg.PayRewardList == null)
        {
            return;
        }

        fullScreenPayReward = Game.PayMsg.GetPayRewardById(payID);
        if (fullScreenPayReward == null)
        {
            return;
        }

        PayBtn.isEnabled = true;
        payItemInfo = Game.PayMsg.getProductItem(fullScreenPayReward.goodsId);
        string tmpStr = string.Empty;
        string newString = string.Empty;
        if (payItemInfo != null)
        {
            newString = payItemInfo.GetFormat_Price();

            // Drops digits (codes 48 to 57) and '.' (46), leaving the currency marks: "US$4.99"
            // becomes "US$".
            for (int i = 0; i < newString.Length; i++)
            {
                Int32 n = newString[i];
                if ((n >= 48 && n <= 57) || (n == 46))
                {
                    continue;
                }

                tmpStr += newString[i];
            }
            // Old price is product price times the payShould multiplier divided by 1,000,000; e.g.
            // a price of 4990000 with payShould "2" gives 9.98, shown as "US$9.98". An empty
            // payShould makes it 0.00.
            oldPriceText.text = tmpStr + String.Format("{0:f2}", payItemInfo.GetPrice() * (string.IsNullOrEmpty(fullScreenPayReward.payShould) ? 0f : float.Parse(fullScreenPayReward.payShould)) / 1000000f);
        }
        else
        {
            // Without a product record, the price text is built from the reward's own pay string,
            // e.g. pay "4.99" gives "US$4.99".
            newString = string.Format("US${0}",fullScreenPayReward.pay);
            for (int i = 0; i < newString.Length; i++)
            {
                Int32 n = newString[i];
                if ((n >= 48 && n <= 57) || (n == 46))
                {
                    continue;
                }
                tmpStr += newString[i];
            }
            float originalPrice = float.Parse(fullScreenPayReward.pay);
            float offPrice = string.IsNullOrEmpty(fullScreenPayReward.payShould) ? 0f : float.Parse(fullScreenPayReward.payShould);//设计出来的价格
            // This branch multiplies with no scaling: pay "4.99" and payShould "2" give "US$9.98".
            oldPriceText.text = tmpStr + String.Format("{0:f2}",originalPrice * offPrice);
        }

        if (string.IsNullOrEmpty(fullScreenPayReward.payShould) || fullScreenPayReward.payShould.Equals("0"))
        {
            // The bonus badge shows only for a non-zero multiplier string.
            OffObj.SetActive(false);
        }
        else
        {
            OffObj.SetActive(true);
            float offPrice = float.Parse(fullScreenPayReward.payShould);//设计出来的价格
            // The multiplier is shown as a percent: "0.5" becomes "+50%", "1.25" becomes "+125%".
            float value = offPrice * 100;
            GameDebug.Log("  FullScreenPop InitData should : " + offPrice + ",  value:" + value);
            OffValueLab.text = "+" + Mathf.RoundToInt(value).ToString() + "%";
        }

        PriceText.text = newString;
        // Kept for Btn_PayToPopuForWindow, which passes it on when payItemInfo is null.
        priceStr = newString;

        if (int.Parse(fullScreenPayReward.rewardText) == 0)
            CallToActionText.text = string.Empty;
        else
            CallToActionText.text = ExlDataMgr.GetTranslation(fullScreenPayReward.heading);

        if (int.Parse(fullScreenPayReward.rewardStatus) == 0)
            saleText.gameObject.SetActive(false);
        else
            saleText.text = ExlDataMgr.GetText(int.Parse(fullScreenPayReward.rewardStatus));

        // rewardCnd 0 means the countdown runs to the activity end; other values start it from a
        // per-player start time plus rewardHour.
        int type = fullScreenPayReward.rewardCnd;
        GUIDebugger.AddDebugString("--fullScreenPop InitData() ---fullScreenPayReward.id==="+fullScreenPayReward.id+",,fullScreenPayReward.startingTime==="+fullScreenPayReward.startingTime+",,fullScreenPayReward.rewardTs==="+fullScreenPayReward.rewardTs);
        long EndTime = long.Parse(PayAcvitityList.endDateSeconds(fullScreenPayReward.rewardTs));
        // rewardHour converted to seconds, e.g. 24 hours gives 86400.
        long surviveTime = (long)fullScreenPayReward.rewardHour * 3600;
        if (type == 0)
        {
            Times = double.Parse(PayAcvitityList.endDateSeconds(fullScreenPayReward.rewardTs)) - double.Parse(PayAcvitityList.xDateSeconds());
        }
        else
        {
            long nowTime = long.Parse(PayAcvitityList.xDateSeconds());
            if (SdkforWin.isTestBuy)
            {
                int tempInt = SdkforWin.testRewardGetItem(fullScreenPayReward.id);
                // The test-buy start time comes from SdkforWin instead of the product record.
                long addNewTime = tempInt + surviveTime;
                // The two branches cover every case, so Times is min(start + duration, EndTime)
                // minus now. Example: start 1000, 3600 s duration, EndTime 4000, now 2000 gives
                // 4000 - 2000 = 2000.
                if ((addNewTime) > EndTime)
                {
                    Times = EndTime - nowTime;
                }
                else if ((addNewTime) <= EndTime)
                {
                    Times = addNewTime - nowTime;
                }

            }
            else
            {
                GUIDebugger.AddDebugString("=======FullScreenPop=====" );
                Product_Pay pItem = Game.PayMsg.getProductItem(fullScreenPayReward.goodsId);
                // pItem is null when goodsId has no matching product; the countdown then runs to
                // the activity end.
                long addNewTime = pItem != null ? pItem.GetCND_Start_time() + surviveTime : EndTime;
                if ((addNewTime) > EndTime)
                {
                    Times = EndTime - nowTime; ;
                }
                else if ((addNewTime) <= EndTime)
                {
                    Times = addNewTime - nowTime; ;
                }
            }
        }

        if (fullScreenPayReward.getgold > 0)
        {
            goldText.text = GameCoinUtil.ToQianFenHaoString(fullScreenPayReward.getgold);
        }
        else
        {
            goldText.text = string.Empty;
        }

        int bonus = fullScreenPayReward.rewardBonus;
        if (bonus > 0)
        {
            BonusText.text = string.Format(ExlDataMgr.GetText(2000521), GameCoinUtil.ToQianFenHaoString(bonus));
        }
        else
        {
            BonusText.text = string.Empty;
        }

        if (!string.IsNullOrEmpty(fullScreenPayReward.picShow) && fullScreenPayReward.picShow != "0")
        {
            BgTexture.gameObject.SetActive(true);
            _CurrBgTexture = fullScreenPayReward.picShow;
            BgTexture.mainTexture = GameAssetCache.LoadTexture(_CurrBgTexture, true, true, true, true, true, null, DownLoadAssetCallback);
            BgTexture.MakePixelPerfect();
            ISHalloween(fullScreenPayReward.picShow == HalloweenSprStr);
        }
        else
        {
            BgTexture.gameObject.SetActive(false);
        }
        // Reset each call because res 2 mirrors the background, and the mirror must not carry over
        // to other showcase types.
        BgTexture.transform.localEulerAngles = new Vector3(0,0,0);
        int type1 = int.Parse(fullScreenPayReward.res);
        // All showcase objects are hidden first, so exactly one is shown for res 1 to 7; any other
        // value, or a carrierR of "0" for res 3, 4 or 7, shows none.
        aircraft.SetActive(false);
        cv.SetActive(false);
        fight.SetActive(false);
        power.SetActive(false);
        pace.SetActive(false);
        Genius.SetActive(false);
        switch (type1)
        {
            case 1: // fight
                fight.SetActive(true);
                break;
            case 2: // power
                power.SetActive(true);
                // Turned 180 degrees about Y, mirroring the background for the power showcase.
                BgTexture.transform.localEulerAngles = new Vector3(0, 180, 0);
                break;
            case 3: //Cang
            case 7:
                if (fullScreenPayReward.carrierR == "0")
                    break;
                cv.SetActive(true);
                if (_modelHelper == null)
                {
                    var _modelHelperObj = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/CreateModelHelper", false, true, true) as GameObject;
                    var obj = NGUITools.AddChild(cv, _modelHelperObj);
                    _modelHelper = obj.GetComponent<CreateModelHelper>();
                }
                // The carrierR value is handed to the reused model helper, which builds or
                // refreshes the model under cv.
                _modelHelper.CreateOrRefresh(fullScreenPayReward.carrierR);
                break;
            case 4:// Plane
                if (fullScreenPayReward.carrierR == "0")
                    break;
                aircraft.SetActive(true);
                specialShowPlane.gameObject.SetActive(true);
                _CurrspecialShowPlane = fullScreenPayReward.carrierR;
                specialShowPlane.mainTexture = GameAssetCache.LoadTexture(_CurrspecialShowPlane, true, true, true, true, true, null, DownLoadAssetCallback);
                specialShowPlane.MakePixelPerfect();

                // coordinate must hold exactly three integers, e.g. "10,-20,0"; any other count
                // puts the plane at the origin.
                string[] arr = fullScreenPayReward.coordinate.Split(','); //坐标的设置
                if (arr != null && arr.Length == 3)
                {
                    Vector3 pos = new Vector3(int.Parse(arr[0]), int.Parse(arr[1]), int.Parse(arr[2]));
                    specialShowPlane.transform.localPosition = pos;
                }
                else
                {
                    specialShowPlane.transform.localPosition = Vector3.zero;
                }
                specialShowPlane.transform.localScale = Vector3.one;
                // Switching the UIPanel off and on again runs NGUI's disable and enable handling
                // for the top panel after the plane texture changed.
                TopPanel.GetComponent<UIPanel>().enabled = false;
                TopPanel.GetComponent<UIPanel>().enabled = true;
                break;
            case 5:
                pace.SetActive(true);
                break;
            case 6://Move skin
                Genius.SetActive(true);
                _currSpecialShowGenius = fullScreenPayReward.carrierR;
                GeniusIcon.mainTexture = GameAssetCache.LoadTexture(_currSpecialShowGenius, true, true, true, true, true, null, DownLoadAssetCallback);
                GeniusIcon.MakePixelPerfect();
                break;
        }

        // Every pooled item is hidden first so GetFreeList can reactivate them one by one for the
        // new rewards.
        for (int i = 0; i < ItemParents.transform.childCount; i++)
        {
            ItemParents.transform.GetChild(i).gameObject.SetActive(false);
        }
        CreateGoldPackage(fullScreenPayReward.reward);

        bol = true;
    }

    /// <summary>
    /// Passed to each LoadTexture call above and run with an asset's name; the name is compared
    /// case-insensitively with each of the three stored texture names, and each match is loaded
    /// again and re-laid out.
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
            specialShowPlane.mainTexture = GameAssetCache.LoadTexture(_CurrspecialShowPlane, true, true, true, true, true, null, DownLoadAssetCallback);
            specialShowPlane.MakePixelPerfect();
            // Repeats InitData's plane placement so the downloaded texture gets the same position
            // and scale.
            string[] arr = fullScreenPayReward.coordinate.Split(','); //坐标的设置
            if (arr != null && arr.Length == 3)
            {
                Vector3 pos = new Vector3(int.Parse(arr[0]), int.Parse(arr[1]), int.Parse(arr[2]));
                specialShowPlane.transform.localPosition = pos;
            }
            else
            {
                specialShowPlane.transform.localPosition = Vector3.zero;
            }
            specialShowPlane.transform.localScale = Vector3.one;

        }
        if (_CurrBgTexture.ToLower() == assetName)
        {
            BgTexture.mainTexture = GameAssetCache.LoadTexture(_CurrBgTexture, true, true, true, true, true, null, DownLoadAssetCallback);
            BgTexture.MakePixelPerfect();
        }

        if (_currSpecialShowGenius.ToLower() == assetName)
        {
            GeniusIcon.mainTexture = GameAssetCache.LoadTexture(_currSpecialShowGenius, true, true, true, true, true, null, DownLoadAssetCallback);
            GeniusIcon.MakePixelPerfect();
        }
    }

    /// <summary>
    /// Reward holds comma-separated entries whose id comes before the first colon. Only the first
    /// three make items, so "a:1,b:2,c:3,d:4" shows a, b and c and ignores d.
    /// </summary>
    private void CreateGoldPackage(string Reward)
    {
        string[] rewardArr = Reward.Split(','); //得到所有礼包的数据

        int count = 0;//如果为3，代表只有3个有效的奖励
        foreach (string tempStr in rewardArr)
        {
            count++;
            if (count > 3)
            {
                break;
            }
            Paypackage_info ItemScript = GetFreeList();
            ItemScript.name = "PayPackage" + string.Format("{0:d3}", tempStr.Split(':')[0]);
            ItemScript.InitItemList(tempStr, 165, null);
        }
        // UITable lays out the active children again after items were shown or hidden.
        ItemParents.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Returns the first inactive pooled item, switched on; if none is free, it instantiates a new
    /// one under ItemParents and adds it to the pool.
    /// </summary>
    private Paypackage_info GetFreeList()
    {
        for (int i = 0; i < totalList.Count; i++)
        {
            if (totalList[i] != null && !totalList[i].gameObject.activeSelf)
            {
                totalList[i].gameObject.SetActive(true);
                return totalList[i];
            }
        }
        var ItemObj = NGUITools.AddChild(ItemParents, ItemListPrefab);
        Paypackage_info temp = ItemObj.GetComponent<Paypackage_info>();
        totalList.Add(temp);
        return temp;
    }
    public void Btn_PayToPopuForWindow()
    {
        var prefab = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayPopupPayUI", 0);
        if (prefab == null)
        {
            return;
        }
        // The opened window is assumed to be a Pay_ToPopup; the cast throws if it is not.
        Pay_ToPopup pop = (Pay_ToPopup)prefab;
        if (payItemInfo != null)
        {
            pop.PayGetChargeActivityResp(fullScreenPayReward, payItemInfo.GetFormat_Price());
        }
        else
        {
            pop.PayGetChargeActivityResp(fullScreenPayReward, priceStr);
        }
    }
    /// <summary>
    /// 支付按钮
    /// </summary>
    public void Btn_Pay()
    {
        // The button stays disabled until InitData runs again; in this class only InitData enables
        // it.
        PayBtn.isEnabled = false;
        LittleLoading.Open();
        // The reply arrives through S2CPayCheckEvent, which this component handles only while
        // enabled.
        GameSendMsg.SendC2SPayCheck(curPayId);
    }

    void S2CPayCheck(net_pb.PBIntKeyValue info)
    {
        // The loading overlay from Btn_Pay is closed first, even when the reply is null.
        LittleLoading.Close();
        if (info == null)
            return;

        // A reply value of 1 stops the purchase and shows a message; any other value goes on to
        // the SDK with the product id, or with goodsId when no product record exists.
        if (info.value == 1)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10017, false);
        }
        else
        {
            if (payItemInfo != null)
            {
                SdkforWin.ThroughArgs(payItemInfo.GetProductID());
            }
            else
            {
                SdkforWin.ThroughArgs(fullScreenPayReward.goodsId);
            }
        }
    }

    public void Btn_ClickClosePayToPopup()
    {
        // Stopping the countdown first keeps Update from calling this method again on later
        // frames.
        bol = false;
        if (FullScreenPopPrefab != null)
        {
            //全屏处理
            WorldUIMain.Instance.CloseWindowsBase();
        }
        if (Game.PopupControlMgr != null)
        {
            Game.PopupControlMgr.NowOpen = false;
            // Marks that no popup is open and lets the popup manager move on to the next queued
            // popup.
            Game.PopupControlMgr.OverCallNext();
        }
    }

    /// <summary>
    /// The two sprite sets are always opposite: the HalloweenSpr set shows only when the background
    /// path equals HalloweenSprStr.
    /// </summary>
    private void ISHalloween(bool isHalloween)
    {
        for (int i = 0; i < HalloweenSpr.Length; i++)
        {
            HalloweenSpr[i].SetActive(isHalloween);
        }
        for (int i = 0; i < InterchangeableSpr.Length; i++)
        {
            InterchangeableSpr[i].SetActive(!isHalloween);
        }
    }
}
