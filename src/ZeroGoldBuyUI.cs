/*
 * Runs a timed offer panel. InitZeroGoldBuyUI reads the price from config row 212, takes the
 * remaining seconds from Game.ZeroGoldBuyMgr and then calls SetItem. SetItem splits the row's
 * pipe-separated lists into a featured aircraft (the first entry) and reward slots (the rest).
 * Update counts the timer down each frame and closes the panel once it is no longer positive,
 * which also hands control back to the popup controller. While the panel is enabled it listens to
 * S2CZeroGoldInfoEve to refresh the timer. BuyZeroItem checks gold, may ask for confirmation, and
 * then sends the purchase request.
 */
using System;
using UnityEngine;
using net_pb;
/// <summary>
/// 零元购Panel
/// </summary>
public class ZeroGoldBuyUI : ComponentBase
{
    public UITexture Icon;
    public UILabel LeftTime;
    public UITexture BgTopTexture;
    public UILabel Title;
    public UILabel Tips;
    public UILabel CostGold;

    /// <summary>
    /// Reward slots filled by SetItem; slot k shows config entry k+1, because entry 0 is the
    /// featured aircraft.
    /// </summary>
    public Paypackage_info[] ItemInfos;
    public UIGrid Grid;

    public GameObject TopPanel;
    //图片资源路径
    const string bgTopPath = "Textures/Pay/CZDT_feiji";
    string IconRes = string.Empty;
    /// <summary>
    /// Remaining seconds of the offer; if it is still zero on the first Update, the panel closes at
    /// once, so InitZeroGoldBuyUI has to set it right after opening.
    /// </summary>
    private float CountDown = 0;
    private int Cost = 0;
    private string AirName = string.Empty;

    /// <summary>
    /// Item id of the first config entry, set by SetItem and read by ClickAirInfo and by the effect
    /// in GetZeroGoldInfo.
    /// </summary>
    private int AirId = 0;
    public void InitZeroGoldBuyUI()
    {
        string costNum = ExlField_GameConfig.GetArg3(212);
        // int.Parse throws if Arg3 is not a plain integer; Cost is set before SetItem runs because
        // the tips text formats it.
        Cost = int.Parse(costNum);
        CostGold.text = GameCoinUtil.ToQianFenHaoString(Cost);
        CountDown = Game.ZeroGoldBuyMgr.GetCountDown();
        SetItem();
    }

    void OnEnable()
    {
        Game.Instance.S2CZeroGoldInfoEve += GetZeroGoldInfo;
    }

    void OnDisable()
    {
        Game.Instance.S2CZeroGoldInfoEve -= GetZeroGoldInfo;
    }

    /// <summary>
    /// Refreshes the timer after a server update. A negative value builds a level-1 plane
    /// description for AirId and spawns the AirEffect prefab under the city UI, unless an aircraft
    /// effect is already playing.
    /// </summary>
    void GetZeroGoldInfo()
    {
        CountDown = Game.ZeroGoldBuyMgr.GetCountDown();
        if (CountDown < 0)
        {
            PBHavePlaneInfo airInfo = new PBHavePlaneInfo();
            PBPlaneInfo airInfo1 = new PBPlaneInfo();
            airInfo1.level = 1;
            airInfo1.plane_id = AirId;
            airInfo.info = airInfo1;
            if (Game.AirPlaneMgr.ISPlayAirEffect == true)
            {
                return;
            }
            GameObject AirEffectObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirEffect");
            GameObject AirEffectObj1 = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, AirEffectObj);
            AirEffect airEffect = AirEffectObj1.GetComponent<AirEffect>();
            airEffect.InitAirEffect(airInfo);
        }
    }

    void SetItem()
    {
        for (int i = 0; i < ItemInfos.Length; i++)
        {
            ItemInfos[i].gameObject.SetActive(false);
        }
        string itemNum = ExlField_GameConfig.GetArg1(212);
        string costNum = ExlField_GameConfig.GetArg2(212);
        string[] itemNums = itemNum.Split('|');
        string[] costNums = costNum.Split('|');
        // Walks both lists only as far as the shorter one; for example, "a|b|c" with "x|y" yields
        // entries 0 and 1, so only one reward slot is used.
        for (int i = 0; i < itemNums.Length && i < costNums.Length; i++)
        {
            if (i == 0)
            {
                AirId = int.Parse(itemNums[i]);
                IconRes = ExlField_Item.GetItemRes(AirId);
                Icon.mainTexture = GameAssetCache.LoadTexture(IconRes, true, true, true, true, true, null, DownLoadAssetCallback);

                BgTopTexture.mainTexture = GameAssetCache.LoadTexture(bgTopPath, true, true, true, true, true, null, DownLoadAssetCallback);
                AirName = ExlField_Item.GetItemName(AirId, 0);
                Title.text = ExlDataMgr.GetText(2001035) + "-" + AirName;
                Tips.text = string.Format(ExlDataMgr.GetText(2001037), Cost, AirName, ExlField_GameConfig.GetArg3(211));
                // Setting enabled off and then on makes Unity run the panel's OnDisable and
                // OnEnable again after the texture and label changes.
                TopPanel.GetComponent<UIPanel>().enabled = false;
                TopPanel.GetComponent<UIPanel>().enabled = true;
            }
            else if (i <= ItemInfos.Length)
            {
                // Entry i goes to slot i-1; entries beyond the slot count are skipped by the
                // condition above.
                ItemInfos[i - 1].gameObject.SetActive(true);

                ItemInfos[i - 1].InitItemList(itemNums[i] + ":" + costNums[i]);
                // Runs after InitItemList has filled the description label, so the count label
                // gets that same text.
                ItemInfos[i - 1].GoldPackage_Count.text = ItemInfos[i - 1].Goldpackage_DescLabel.text;
            }
        }
        // Re-lays out the grid after slots were shown or hidden.
        Grid.Reposition();
    }

    public void ClickAirInfo()
    {
        // Only item group 9 opens the aircraft info window; any other group makes the click do
        // nothing.
        int itemType = ExlField_Item.GetItemGroup(AirId);
        if (itemType == 9)
        {
            ComponentBase airIfoUi = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirItemInfoUI");
            AirInfoUI airInfo = (AirInfoUI)airIfoUi;
            PBItem airItem = new PBItem();
            PBPlaneInfo info = new PBPlaneInfo();
            info.level = 1;
            info.plane_id = AirId;
            airItem.item_id = AirId;
            airItem.plane = info;
            ExlRow rows = ExlDataMgr.AirPlane.GetRowById(AirId);
            airInfo.InitAirInfoState(airItem, rows, 0, false, false);
            airInfo.SetInfoShow();
            airInfo.setCheckDecBtn(true);
            WorldUIMain.Instance.HideWeakGuide();
        }
    }

    /// <summary>
    /// Called when a requested texture finishes loading; names are compared case-insensitively, and
    /// a match reloads that texture so the widget picks up the loaded asset.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        if (IconRes.ToLower() == assetName)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(IconRes, true, true, true, true, true, null, DownLoadAssetCallback);
        }
        if (bgTopPath.ToLower() == assetName)
        {
            BgTopTexture.mainTexture = GameAssetCache.LoadTexture(bgTopPath, true, true, true, true, true, null, DownLoadAssetCallback);

        }
    }

    void Update()
    {
        if (CountDown > 0)
        {
            CountDown = CountDown - RealTime.deltaTime;
            // The cast truncates, so 59.7 seconds left is shown as 59.
            LeftTime.text = ExlDataMgr.GetText(6004) + DateTimeExtend.ToSmartTimeFormatString((int)(CountDown));
        }
        else
        {
            ClosePanel();
        }
    }
    public void ClickMoreBtn()
    {
        ComponentBase moreUI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/ZeroGoldBuy/ZeroGoldMoreItemUI");
        ZeroGoldMoreItemUI zeroMoreItemUI = (ZeroGoldMoreItemUI)moreUI;
        zeroMoreItemUI.InitZeroGoldMoreItemUI(CountDown, Cost);
    }
    /// <summary>
    /// Besides closing the window, it marks the popup controller as not open and calls OverCallNext
    /// so it can continue.
    /// </summary>
    public void ClosePanel()
    {
        WorldUIMain.Instance.CloseWindowsBase();
        if (Game.PopupControlMgr != null)
        {
            Game.PopupControlMgr.NowOpen = false;
            Game.PopupControlMgr.OverCallNext();
        }
    }
    public void BuyZeroItem()
    {
        // Gold below Cost pushes message -10100 and stops before any request is sent.
        if (Game.Instance.ClientRoleInfo.gold < Cost)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            return;
        }
        // A non-zero role data entry 209 shows a confirmation dialog, and SendToGetGift then runs
        // only from its callback; otherwise the request goes out at once.
        if (Game.Instance.RoleData[209] != 0)
        {
            MessageCase msgUI = new MessageCase();
            msgUI.Show(string.Format(ExlDataMgr.GetText(2001038), Cost, AirName, ExlField_GameConfig.GetArg3(211)), WorldUIMain.Instance.CenterCityUI, SendToGetGift);
        }
        else
            SendToGetGift();
    }

    /// <summary>
    /// Opens a 3-second loading overlay and sends the buy request; unlike the more-items window,
    /// this panel stays open afterwards.
    /// </summary>
    void SendToGetGift(object obj = null)
    {
        LittleLoading.Open(3f);
        GameSendMsg.C2SZeroGoldBuy();
    }

}
