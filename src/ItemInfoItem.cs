/*
 * Fills and drives one item cell in an item list built from NGUI widgets, using the item table row
 * for the given id and one of four display states. InitItemList must run first: it stores the id
 * and state, sets GoldCost, LoyaltyCost, Dec, NameStr, namedes, Unlock and the exchange counters,
 * and shows only the buttons that belong to the state. For state 4 the caller must set
 * MunitionsShopRow, GroupID, BuyNum and BuyTime beforehand, because InitItemList reads them. The
 * click handlers read those stored fields and send use or buy requests through GameSendMsg, then
 * record this cell in Game.ItemsMgr.UpdataItem through GetRes. Update counts down the exchange
 * refill timer once per real second while FillUp is nonzero.
 */
using System;
using net_pb;
using UnityEngine;


public class ItemInfoItem : MonoBehaviour {
    // Base
    public UITexture IconSpr;
    public UITexture Bg;

    public UILabel NameLab;

    // 名字
    private string NameStr;
    // 名字说明
    private string namedes = string.Empty;

    public UILabel RewardCount;
    public UILabel UseGold;
    public UILabel OwnNum;
    public GameObject CostGold;
    public UILabel LabBuyLimitTips;
    public UILabel CostAlliance;
    public UIButton OwnUseBtn;
    public UIButton UseItemBtn;

    public UIButton AllianceItemBtn;
    public UIButton AllianceNotRankBtn;
    public UISprite AllianceSpeSpr;
    public UISprite AllianceSpeSprNew;
    public UISprite AllianceSpeNameBG;
    public UISprite AllianceNorNameBG;

    public GameObject RedDot;
    public GameObject m_OwnObj;

    public UILabel m_MunitionShopLab;
    public UIButton m_MunitionShopBtn;
    public UITexture m_MunitionShopIcon;
    public UILabel m_MunitionShopCostLab;

    private string IconPath;
    public bool ISCanClick;
    public string Purchaselimitstr;
    /// <summary>
    /// Exchange config row for state 4; read by InitItemList, ClickPhotoDown,
    /// OnMunitionShopBtnClick and ClickOK, so it must be set before any of them runs in that state.
    /// </summary>
    public ExlRow MunitionsShopRow;
    /// <summary>
    /// Time of the last exchange in seconds; InitItemList compares it with server milliseconds
    /// divided by 1000, and a value of 0 or less means no refill is pending.
    /// </summary>
    public int BuyTime = 0;
    /// <summary>
    /// Exchanges already made; remaining count is CanBuyNum minus this.
    /// </summary>
    public int BuyNum;
    /// <summary>
    /// Used both as an ActivityTab row id for the currency icon and as the item id whose owned
    /// count ClickOK checks against the cost.
    /// </summary>
    public int GroupID = -1;
    public int ItemId;
    public int ItemType;
    public int ItemGroup = -1;
    private string Dec;
    /// <summary>
    /// Gate for UseItem, written only through SetBtn: Init sets it true and GetMainCityLevel may
    /// set it false.
    /// </summary>
    private bool Unlock;

    /// <summary>
    /// Gold price from the row's Cost field; ClickBuyItem checks it against the player's gold
    /// before any buy window opens.
    /// </summary>
    private int GoldCost;
    /// <summary>
    /// Alliance price after the rank discount from GetDiscount; ClickAllianceBtn checks it against
    /// loyalty.
    /// </summary>
    private int LoyaltyCost;

    /// <summary>
    /// Display state passed to InitItemList: 0 gold buy, 1 owned with optional use button, 3
    /// alliance store, 4 exchange shop.
    /// </summary>
    private int curItemState = 0;
    /// <summary>
    /// Count color for nonzero owned amounts, about RGB 160, 255, 131 on a 0 to 255 scale.
    /// </summary>
    private Color Green = new Color(0.627451f, 1f, 0.5137255f, 1f);

    /// <summary>
    /// Rank needed for an alliance item; values of 2 or more switch on the special frame and gate
    /// the buy button on SelfRank.
    /// </summary>
    private int _allianceItemQua = 1;
    /// <summary>
    /// Icon path kept so DownLoadAssetCallback can tell whether a finished download is this cell's
    /// icon.
    /// </summary>
    private string _CurrIconSpr;

    /// <summary>
    /// Guide marker shown by OpenGuide when the current section task points at this item.
    /// </summary>
    public GameObject figerall;
    public int AllianceItemQua
    {
        get { return _allianceItemQua; }
        set { _allianceItemQua = value; }
    }


    public GameObject ItemPos;
    /// <summary>
    /// Resets the owned count to a white "0", hides both use buttons and unlocks UseItem, so a
    /// refill starts from a known state.
    /// </summary>
    void Init()
    {
        OwnNum.text = "0";
        OwnNum.color = Color.white;
        OwnUseBtn.gameObject.SetActive(false);
        UseItemBtn.gameObject.SetActive(false);
        SetBtn(true);
    }
    private static int EnergyItemId = 202;
    /// <summary>
    /// Each call rebuilds the whole cell, so InitItemList can be called again on the same cell with
    /// a new id or state. Optional arguments default to state 0 and rank requirement 1.
    /// </summary>
    public void InitItemList(int itemId, int ItemState = 0, int allianceItemQua = 1)
    {
        // Any guide left from an earlier fill is hidden first; the task check at the end decides
        // whether it shows again.
        if (figerall.activeSelf)
        {
            figerall.SetActive(false);
        }
        RedDot.gameObject.SetActive(false);
        Init();
        this.ItemId = itemId;
        curItemState = ItemState;
        _allianceItemQua = allianceItemQua;
        // Zeroed here so Update stays idle unless state 4 reads a nonzero FillUp from the exchange
        // row.
        FillUp = 0;
        // Only state 1 gets an ItemNewController driving RedDot; other states remove one left from
        // an earlier state-1 fill so its red dot logic stops.
        if (curItemState == 1)
        {
            ItemNewController controller = base.gameObject.GetComponent<ItemNewController>();
            if (controller == null)
            {
                controller = base.gameObject.AddComponent<ItemNewController>();
            }
            controller.ParentType = ItemNewController.RedDotParentType.ItemUI_Item;
            controller.redDot = RedDot;
            controller.CheckNewItem(this.ItemId);
        }
        else
        {
            ItemNewController controller2 = base.gameObject.GetComponent<ItemNewController>();
            if (controller2 != null)
            {
                UnityEngine.Object.Destroy(controller2);
            }
        }

        // When the row is missing, all the setup below is skipped and only InitItemCount and the
        // guide check run, so the previous labels stay as they were.
        ExlRow item = ExlDataMgr.Item.GetRowById(ItemId);
        if (item != null)
        {
            _CurrIconSpr = ExlField_Item.GetItemRes(ItemId);

            ItemType = (int)item.GetRowField(ExlField_Item.ItemType);
            this.ItemGroup = (int)item.GetRowField(ExlField_Item.ItemGroup);
            // If the texture is not local yet, GameAssetCache calls DownLoadAssetCallback later,
            // which loads it again once the asset has arrived.
            IconSpr.mainTexture = GameAssetCache.LoadTexture(_CurrIconSpr, true, true, true, true, true, null, DownLoadAssetCallback);
            SetItemBg((int)item.GetRowField(ExlField_Item.ItemQuality));
            Dec = ExlDataMgr.GetTranslation(item.GetRowField(ExlField_Item.ItemDescription).ToString());
            // Items for which GetItemTypeState is true put the owned count inside their name
            // format; other items use a plain translated name.
            if (ExlField_Item.GetItemTypeState(ItemId))
            {
                string color = item.GetRowField(ExlField_Item.ItemColor).ToString();
                // ItemColor holds "r|g|b" on a 0 to 255 scale, for example "255|128|0" becomes (1,
                // 0.502, 0); a value with fewer than three parts or non-numbers throws here.
                NameLab.color = new Color(float.Parse(color.Split('|')[0]) / 255f, float.Parse(color.Split('|')[1]) / 255f, float.Parse(color.Split('|')[2]) / 255f);
                namedes = string.Format(ExlDataMgr.GetTranslation(item.GetRowField(ExlField_Item.ItemName).ToString()),GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
                NameStr = string.Format(ExlDataMgr.GetTranslation(item.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.CoinFormat(Game.ItemsMgr.ItemOwnCount(ItemId)));
                NameLab.text = string.Format(ExlDataMgr.GetTranslation(item.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.CoinFormat(Game.ItemsMgr.ItemOwnCount(ItemId)));


                string showNumber = item.GetRowField(ExlField_Item.ShowNum).ToString();
                if (showNumber == "-1")
                {
                    // ShowNum "-1" means no count badge for this item.
                    RewardCount.gameObject.SetActive(false);
                }
                else
                {
                    if (!showNumber.Contains("%"))
                    {
                        showNumber = ExlDataMgr.GetTranslation(showNumber);
                    }
                    SetRewardCountPosition((int)item.GetRowField(ExlField_Item.Format));
                    RewardCount.gameObject.SetActive(true);
                    // In this branch the badge always shows the owned count, formatted by
                    // ToQianFenHaoString.
                    RewardCount.text = GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId));
                }



            }
            else
            {
                string color = item.GetRowField(ExlField_Item.ItemColor).ToString();
                NameLab.color = new Color(float.Parse(color.Split('|')[0]) / 255f, float.Parse(color.Split('|')[1]) / 255f, float.Parse(color.Split('|')[2]) / 255f);
                NameStr = ExlDataMgr.GetTranslation(item.GetRowField(ExlField_Item.ItemName).ToString());
                NameLab.text = ExlDataMgr.GetTranslation(item.GetRowField(ExlField_Item.ItemName).ToString());
                // string.Format throws when the description's placeholders don't match one
                // argument; the catch logs the id and keeps Dec from the earlier translation.
                try
                {
                    namedes = string.Format(ExlDataMgr.GetTranslation(item.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
                    Dec = namedes;
                }
                catch
                {
                    GameDebug.Log("有异常了     ItemId: " + ItemId);
                }
                string showNumber = item.GetRowField(ExlField_Item.ShowNum).ToString();

                if (showNumber == "-1")
                {
                    RewardCount.gameObject.SetActive(false);
                }
                else
                {
                    // Scratch target for TryParse; its starting value is not read.
                    int x = -1;

                    // Values holding "%" are shown as written; other values are translated and
                    // passed through GetAyu first.
                    if (!showNumber.Contains("%"))
                    {
                        showNumber = ExlDataMgr.GetAyu(ExlDataMgr.GetTranslation(showNumber));
                    }
                    
					SetRewardCountPosition((int)item.GetRowField(ExlField_Item.Format));
                    RewardCount.gameObject.SetActive(true);
                    // A numeric result is reformatted, for example "5000" goes through
                    // ToQianFenHaoString; anything else, such as "50%", is shown as written.
                    if (int.TryParse(showNumber, out x))
                    {
                        RewardCount.text = GameCoinUtil.ToQianFenHaoString(x);
                    }
                    else
                    {
                        RewardCount.text = showNumber;
                    }
                }

            }
            // A description of "0" counts as none, so ClickPhotoDown opens the namedes-only tip.
            if (Dec == "0")
            {
                Dec = string.Empty;
            }
            GoldCost = (int)item.GetRowField(ExlField_Item.Cost);
            UseGold.text = GameCoinUtil.ToQianFenHaoString(GoldCost);
            // Clears the limit tip before the state branches, which may fill it again.
            AllianceBossHelper.SetLableText(LabBuyLimitTips, string.Empty);
            if (ItemState == 0)
            {
                m_MunitionShopBtn.gameObject.SetActive(false);
                m_MunitionShopLab.gameObject.SetActive(false);

                m_OwnObj.SetActive(true);
                OwnUseBtn.gameObject.SetActive(false);
                AllianceItemBtn.gameObject.SetActive(false);
                if (AllianceNotRankBtn != null)
                {
                    AllianceNotRankBtn.gameObject.SetActive(false);
                }
                UseItemBtn.gameObject.SetActive(true);
                CostGold.SetActive(true);

                // 主城手动调整
                if (Game.ItemsMgr.TagIndex == 5)
                {
                    GetMainCityLevel(this.RewardCount.text);
                }

                // The row's SellLimite is compared with the CVBase building level; with limit 10
                // and level 8 the buy controls hide and the tip shows text 2001426 formatted with
                // 10.
                int mainCityLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
                int sellLimit = ExlDataExtension.GetRowFieldInt(item, ExlField_Item.SellLimite);
                if (sellLimit <= mainCityLevel)
                {
                    UseItemBtn.gameObject.SetActive(true);
                    CostGold.SetActive(true);
                }
                else
                {
                    UseItemBtn.gameObject.SetActive(false);
                    CostGold.SetActive(false);
                    LabBuyLimitTips.gameObject.SetActive(true);
                    AllianceBossHelper.SetLableText(LabBuyLimitTips, string.Format(ExlDataMgr.GetText(2001426), sellLimit));
                }
            }
            else if (ItemState == 1)
            {
                m_MunitionShopBtn.gameObject.SetActive(false);
                m_MunitionShopLab.gameObject.SetActive(false);

                m_OwnObj.SetActive(true);
                CostGold.SetActive(false);
                UseItemBtn.gameObject.SetActive(false);
                AllianceItemBtn.gameObject.SetActive(false);
                
                if (AllianceNotRankBtn != null)
                {
                    AllianceNotRankBtn.gameObject.SetActive(false);
                }
                // IFUse 0 keeps the use button hidden; otherwise it is shown and its GameObject
                // renamed with the id, for example "OwnUseBtn202".
                int isUsable = (int)item.GetRowField(ExlField_Item.IFUse);

                if (isUsable == 0)
                {
                    OwnUseBtn.gameObject.SetActive(false);
                }
                else
                {
                    OwnUseBtn.gameObject.SetActive(true);
                    OwnUseBtn.name = "OwnUseBtn" + ItemId;
                }

            }
            else if (ItemState == 3)
            {

                m_MunitionShopBtn.gameObject.SetActive(false);
                m_MunitionShopLab.gameObject.SetActive(false);

                m_OwnObj.SetActive(true);
                OwnUseBtn.gameObject.SetActive(false);
                UseItemBtn.gameObject.SetActive(false);
                
                // Rank requirement 2 or higher: special frame and name background, name color (1,
                // 0xE7/255, 0x45/255), and the buy button only when SelfRank is at least the
                // requirement; otherwise AllianceNotRankBtn shows, if assigned.
                if (_allianceItemQua >= 2)
                {
                    AllianceSpeSpr.gameObject.SetActive(false);
                    AllianceSpeSprNew.gameObject.SetActive(true);
                    AllianceSpeNameBG.gameObject.SetActive(true);
                    AllianceNorNameBG.gameObject.SetActive(false);

                    NameLab.color = new Color(1, (float)0xE7 / 255, (float)0x45 / 255);
                    if (Game.AlliancesMgr.SelfRank >= _allianceItemQua)
                    {
                        AllianceItemBtn.gameObject.SetActive(true);
                        if (AllianceNotRankBtn != null)
                        {
                            AllianceNotRankBtn.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        AllianceItemBtn.gameObject.SetActive(false);
                        if (AllianceNotRankBtn != null)
                        {
                            AllianceNotRankBtn.gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    AllianceItemBtn.gameObject.SetActive(true);
                    if (AllianceNotRankBtn != null)
                    {
                        AllianceNotRankBtn.gameObject.SetActive(false);
                    }
                }


                // The table price is scaled by the rank factor; Convert.ToInt32 rounds to the
                // nearest integer, so 1000 with factor 0.85 gives about 850.
                LoyaltyCost = (int)item.GetRowField(ExlField_Item.CostAlliance);
                LoyaltyCost = Convert.ToInt32(LoyaltyCost * GetDiscount());
                if (CostAlliance != null)
                {
                    CostAlliance.text = GameCoinUtil.ToQianFenHaoString(LoyaltyCost);
                }
            }
            else if (ItemState == 4)
            {
                // Clears any countdown from an earlier fill; the FillUp block below may set a new
                // one.
                ExchangeTime = 0;
                m_MunitionShopBtn.gameObject.SetActive(true);
                m_OwnObj.SetActive(false);
                OwnUseBtn.gameObject.SetActive(false);
                AllianceItemBtn.gameObject.SetActive(false);
                if (AllianceNotRankBtn != null)
                {
                    AllianceNotRankBtn.gameObject.SetActive(false);
                }
                UseItemBtn.gameObject.SetActive(false);
                CostGold.SetActive(false);


                // The currency icon comes from the ActivityTab row with id GroupID;
                // DownLoaAssetCallback reloads it once its download finishes.
                ExlRow activityData = ExlDataMgr.ActivityTab.GetRowById(this.GroupID);
                if (activityData != null)
                {
                    IconPath = activityData.GetRowField(ExlField_ActivityTab.SmallIcon).ToString();
                    m_MunitionShopIcon.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
                }

                m_MunitionShopCostLab.text = MunitionsShopRow.GetRowField(ExlField_ExchangeConfig.ConsumeNumber).ToString();

                // Remaining exchanges: with RestrictNumber 5 and BuyNum 2 the label reads "3/5".
                CanBuyNum = (int)MunitionsShopRow.GetRowField(ExlField_ExchangeConfig.RestrictNumber);
                int remBuyNum = CanBuyNum - BuyNum;

                int changeNum = (int)MunitionsShopRow.GetRowField(ExlField_ExchangeConfig.Restrict);
                FillUp = (int)MunitionsShopRow.GetRowField(ExlField_ExchangeConfig.FillUp);
                FillTime = (int)MunitionsShopRow.GetRowField(ExlField_ExchangeConfig.FUTime);
                // Restrict 0 means no exchange limit: button enabled and the counter hidden.
                if (changeNum == 0)
                {
                    m_MunitionShopBtn.isEnabled = true;
                    m_MunitionShopLab.text = string.Empty;
                    m_MunitionShopLab.gameObject.SetActive(false);
                }
                else
                {
                    //判断是否能点击兑换按钮
                    if (remBuyNum > 0)
                    {
                        m_MunitionShopLab.gameObject.SetActive(true);
                        m_MunitionShopBtn.isEnabled = true;
                        m_MunitionShopLab.text = remBuyNum + "/" + CanBuyNum;
                    }
                    else
                    {
                        m_MunitionShopLab.gameObject.SetActive(true);
                        m_MunitionShopBtn.isEnabled = false;
                        m_MunitionShopLab.text = remBuyNum + "/" + CanBuyNum;
                        // With no exchanges left and no refill, the name is replaced by text
                        // 2001260 in white.
                        if (FillUp == 0)
                        {
                            NameLab.text = ExlDataMgr.GetText(2001260);
                            NameLab.color = Color.white;
                        }
                    }
                }
                // Refill countdown in seconds: BuyTime 1000 with FillTime 2 ends at 8200; at
                // server time 5000 s ExchangeTime is 3200 and the name shows it with text 2001259,
                // while a value of 0 or less shows the full period with text 2001320.
                if (FillUp == 1)
                {
                    NameLab.color = Color.white;
                    if (BuyTime <= 0)
                    {
                        NameLab.text = string.Format(ExlDataMgr.GetText(2001320), DateTimeExtend.ToDayHourMinuteSecondString(FillTime * OneHour));
                    }
                    else
                    {
                        ExchangeTime = (int)(BuyTime + FillTime * OneHour - Game.GetServerTimeMilliseconds() / 1000);
                        if (ExchangeTime <= 0)
                        {
                            NameLab.text = string.Format(ExlDataMgr.GetText(2001320), DateTimeExtend.ToDayHourMinuteSecondString(FillTime * OneHour));
                        }
                        else
                        {
                            NameLab.text = string.Format(ExlDataMgr.GetText(2001259), DateTimeExtend.ToDayHourMinuteSecondString(ExchangeTime));
                        }
                    }
                }

                // The exchange button shows only when the CVBase level reaches ExchangLevel;
                // otherwise the tip shows text 2001425 with the level needed.
                int mainCityLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
                int exchangLevel = ExlDataExtension.GetRowFieldInt(MunitionsShopRow, ExlField_ExchangeConfig.ExchangLevel);
                if (exchangLevel <= mainCityLevel)
                {
                    m_MunitionShopBtn.gameObject.SetActive(true);
                }
                else
                {
                    m_MunitionShopBtn.gameObject.SetActive(false);
                    AllianceBossHelper.SetLableText(LabBuyLimitTips, string.Format(ExlDataMgr.GetText(2001425), exchangLevel));
                }

            }
        }
        // Runs even when the item row was missing, so the owned count is always refreshed.
        InitItemCount(ItemState);
        // Task type 3017 whose arg1 equals this id shows the guide after 0.35 s; Invoke finds
        // OpenGuide by its name string, so renaming that method breaks this.
        if (SectionTaskBtn.Instance != null)
        {
            int taskType = SectionTaskBtn.Instance.GetTaskTypeByID();
            int arg1 = SectionTaskBtn.Instance.GetArg1ByID();
            if (taskType == 3017)
            {
                if (figerall != null && ItemId == arg1)
                {
                    Invoke("OpenGuide", 0.35f);
                }
            }
        }
        else
        {
            figerall.SetActive(false);
        }
    }

    
    void OpenGuide()
    {
        if (figerall != null)
        {
            figerall.SetActive(true);
        }


    }

    /// <summary>
    /// Compares names case-insensitively and reloads only when the finished asset is this cell's
    /// current icon.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (!string.IsNullOrEmpty(assetName))
        {
            if (_CurrIconSpr.ToLower() == assetName.ToLower())
            {
                IconSpr.mainTexture = GameAssetCache.LoadTexture(_CurrIconSpr, true, true, true, true, true, null, DownLoadAssetCallback);
            }
        }
    }

    /// <summary>
    /// GameConfig 85 Arg3 must split into five '|' parts, one per alliance rank 1 to 5. If it were
    /// "1|0.95|0.9|0.85|0.8", rank 3 would give 0.9. Any other part count or rank gives 1, meaning
    /// no discount, and a part that is not a number throws.
    /// </summary>
    private float GetDiscount()
    {
        float figer = 1;
        string[] arry = ExlField_GameConfig.GetArg3(85).Split('|');
        if (arry.Length == 5)
        {
            switch (Game.AlliancesMgr.SelfRank)
            {
                case 1:
                    figer = float.Parse(arry[0]);
                    break;
                case 2:
                    figer = float.Parse(arry[1]);
                    break;
                case 3:
                    figer = float.Parse(arry[2]);
                    break;
                case 4:
                    figer = float.Parse(arry[3]);
                    break;
                case 5:
                    figer = float.Parse(arry[4]);
                    break;
            }
        }
        return figer;
    }

    /// <summary>
    /// Format 0 centers the badge; 1 to 8 move it clockwise around the icon, starting at top center
    /// (0,25), through the right side at x 30, to top left (-30,25). Right-side spots pivot right
    /// and left-side spots pivot left. Any other value leaves the badge where it was.
    /// </summary>
    private void SetRewardCountPosition(int position)
    {
        switch (position)
        {
            case 0:
                RewardCount.pivot = UIWidget.Pivot.Center;
                RewardCount.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                break;
            case 1:
                RewardCount.pivot = UIWidget.Pivot.Center;
                RewardCount.gameObject.transform.localPosition = new Vector3(0, 25, 0);
                break;
            case 2:
                RewardCount.pivot = UIWidget.Pivot.Right;
                RewardCount.gameObject.transform.localPosition = new Vector3(30, 25, 0);
                break;
            case 3:
                RewardCount.pivot = UIWidget.Pivot.Right;
                RewardCount.gameObject.transform.localPosition = new Vector3(30, 0, 0);
                break;
            case 4:
                RewardCount.pivot = UIWidget.Pivot.Right;
                RewardCount.gameObject.transform.localPosition = new Vector3(30, -25, 0);
                break;
            case 5:
                RewardCount.pivot = UIWidget.Pivot.Center;
                RewardCount.gameObject.transform.localPosition = new Vector3(0, -25, 0);
                break;
            case 6:
                RewardCount.pivot = UIWidget.Pivot.Left;
                RewardCount.gameObject.transform.localPosition = new Vector3(-30, -25, 0);
                break;
            case 7:
                RewardCount.pivot = UIWidget.Pivot.Left;
                RewardCount.gameObject.transform.localPosition = new Vector3(-30, 0, 0);
                break;
            case 8:
                RewardCount.pivot = UIWidget.Pivot.Left;
                RewardCount.gameObject.transform.localPosition = new Vector3(-30, 25, 0);
                break;
        }
    }

    /// <summary>
    /// Equipment count cached by InitItemCount for items of type 66.
    /// </summary>
    int equipNum;
    /// <summary>
    /// Items of type 66 are counted through CVMgr. Other items are found by a linear scan of
    /// ItemAllList that stops at the first match. If no entry matches, the "0" written by Init
    /// stays. Items for which GetItemTypeState is true always show a green "1".
    /// </summary>
    void InitItemCount(int ItemState)
    {
        if (ExlField_Item.GetItemType(ItemId) == 66)
        {
            equipNum = Game.CVMgr.GetOwnEquipmentNum(ItemId);
            if (equipNum == 0)
            {
                OwnNum.color = Color.white;
            }
            else
            {
                OwnNum.color = this.Green;
            }
            OwnNum.text = equipNum.ToString();
        }
        else
        {
            foreach (PBItem item in Game.ItemsMgr.ItemAllList)
            {
                if (item.item_id == ItemId)
                {
                    if (ExlField_Item.GetItemTypeState(ItemId))
                    {
                        OwnNum.text = "1";
                        OwnNum.color = Green;
                    }
                    else
                    {
                        OwnNum.text = item.num.ToString();
                        if (item.num == 0)
                        {
                            OwnNum.color = Color.white;
                        }
                        else
                        {
                            OwnNum.color = Green;
                        }
                    }
                    break;
                }
            }
        }


    }
    /// <summary>
    /// Quality -1 hides the frame and 1 to 6 load a matching frame texture; any other value is
    /// logged and the frame keeps its previous texture and visibility.
    /// </summary>
    void SetItemBg(int itemquality)
    {
        switch (itemquality)
        {
            case -1://无
                Bg.gameObject.SetActive(false);
                break;
            case 1: //白
                Bg.gameObject.SetActive(true);
                Bg.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_pinzhidi_bai", true, true, true, true, true, null, DownLoadAssetCallback);
                break;
            case 2: //绿
                Bg.gameObject.SetActive(true);
                Bg.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_pinzhidi_lv", true, true, true, true, true, null, DownLoadAssetCallback);
                break;
            case 3: //蓝
                Bg.gameObject.SetActive(true);
                Bg.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_pinzhidi_lan", true, true, true, true, true, null, DownLoadAssetCallback);
                break;
            case 4: // 紫
                Bg.gameObject.SetActive(true);
                Bg.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_pinzhidi_zi", true, true, true, true, true, null, DownLoadAssetCallback);
                break;
            case 5: //橙
                Bg.gameObject.SetActive(true);
                Bg.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_pinzhidi_huang", true, true, true, true, true, null, DownLoadAssetCallback);
                break;
            case 6://红
                Bg.gameObject.SetActive(true);
                Bg.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/TY_pinzhidi_hong", true, true, true, true, true, null, DownLoadAssetCallback);
                break;
            default:
                GameDebug.Log("出现了不同颜色的背景");
                break;
        }
    }

    /// <summary>
    /// Only when the badge text contains text 2000173 or 2000051 is the number after its first
    /// three characters parsed as a required level. For "ABC15" the level is 15, and UseItem stays
    /// unlocked only while the CVBase level is below 15. A tail that is not digits throws from
    /// int.Parse.
    /// </summary>
    void GetMainCityLevel(string Str)
    {
        if (Str.Contains(ExlDataMgr.GetText(2000173)) || Str.Contains(ExlDataMgr.GetText(2000051)))
        {
            CityBuildingMgr mgr = CityMainManager.Instance.GetBuildingInfoByType(BuildingType.CVBase);
            int level = int.Parse(Str.Substring(3));
            if (mgr.BuildingInfo.level < level)
            {
                SetBtn(true);
            }
            else
            {
                SetBtn(false);
            }
        }
        else
        {
            SetBtn(true);
        }
    }

    /// <summary>
    /// 点击使用按钮
    /// </summary>
    public void ClickItemUseBtn()
    {
        // For quick-use items with more than one owned, ItemUseMoreUI picks a count and calls
        // UseItem back, returning before the checks below. OwnNum.text must hold a plain integer
        // as written by InitItemCount.
        if (ExlField_Item.GetQuickUseById(ItemId))
        {
            int Num = int.Parse(OwnNum.text);
            if (Num > 1)
            {
                ComponentBase mbase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemUseMoreUI", 0);
                if (mbase == null)
                {
                    return;
                }
                ItemUseMoreUI useMoreUI = (ItemUseMoreUI)mbase;
                useMoreUI.Init(1, Num, ItemId, UseItem);
                return;
            }
        }
        // Using the EnergyItemId item while energy is already at its maximum only shows message
        // -127036.
        if (this.ItemId == EnergyItemId && Game.ArmTowerMgr.GetEnergy() >= Game.ArmTowerMgr.GetAllEnergy())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127036, false);
            return;
        }
        else
        {
            this.UseItem(1, this.ItemId);
        }
        // Hides the guide marker once a single use has gone through this path.
        if (figerall != null && figerall.activeSelf)
        {
            figerall.SetActive(false);
        }
    }

    /// <summary>
    /// Arguments arrive as objects so this can serve as the ItemUseMoreUI callback; both must be
    /// boxed ints or the casts throw. Nothing happens while Unlock is false.
    /// </summary>
    public void UseItem(object obj1, object obj2)
    {

        Game.C2CGuide();

        if (Unlock)
        {
            if (this.ItemGroup == 2)
            {
                // 动效
                GetResourceNumEffect.Instance.InitClickPos(IconSpr.gameObject.transform.position, 4);
            }

            // A count below 1 is raised to 1.
            int itemCount = (int)obj1;
            if (itemCount < 1)
            {
                itemCount = 1;
            }
            int itemID = (int)obj2;

            // IsUseTheShield can block the listed ids; it shows its own message, so returning here
            // needs none.
            if (!IsUseTheShield(itemID))
                return;

            // While in a league match, item 18 also needs CanTransfer, otherwise error tip 9 is
            // shown.
            if (Game.LeagueMatchMgr.GetJoinState() && itemID == 18)//回城卷
            {
                if (!Game.LeagueMatchMgr.CanTransfer())
                {
                    Game.LeagueMatchMgr.ErrorTip(9);
                    return;
                }
            }

            // The loading overlay stays open until the response only when none of the
            // cross-server, league or forest-region branches below apply, because each closes it
            // even when it lets the use through.
            LittleLoading.Open();

            GUIDebugger.AddDebugString("===========================item count = " + itemCount);
            if (ExlField_Item.GetItemTypeState(itemID))
            {
                // Items for which GetItemTypeState is true are used in full: the chosen count
                // becomes the owned count.
                itemCount = Game.ItemsMgr.ItemOwnCount(itemID);
            }
            if (Game.CrossServerMgr.IsCrossServer)
            {
                LittleLoading.Close();

                // Item types 25, 26 and 29 are refused while cross-server; the same set is refused
                // in a league match and inside the forest region, each with its own message.
                if (ExlField_Item.GetItemType(itemID) == 25
                    || ExlField_Item.GetItemType(itemID) == 26
                    || ExlField_Item.GetItemType(itemID) == 29)
                {
                    Game.CrossServerMgr.PushMessage();
                    return;
                }
            }
            //联盟赛

            if (Game.LeagueMatchMgr.GetJoinState())
            {
                LittleLoading.Close();

                if (ExlField_Item.GetItemType(itemID) == 25
                    || ExlField_Item.GetItemType(itemID) == 26
                    || ExlField_Item.GetItemType(itemID) == 29)
                {
                    Game.LeagueMatchMgr.ErrorTip(1);//提示加速打建筑不能用
                    return;
                }
            }
            if (World.Instance.IsMyWorldLandInSenLin(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y))
            {
                LittleLoading.Close();

                if (ExlField_Item.GetItemType(itemID) == 25
                    || ExlField_Item.GetItemType(itemID) == 26
                    || ExlField_Item.GetItemType(itemID) == 29)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-14104);
                    return;
                }
            }

            GUIDebugger.AddDebugString("======-------------------------======item count = " + itemCount);

            // The request goes out first; GetRes then records this cell for the response, with
            // TreasureChests set for item type 30.
            GameSendMsg.C2SItemUSe(itemID, itemCount);

            if (ExlField_Item.GetItemType(itemID) == 30)
            {
                GetRes(1, true);
            }
            else
            {
                GetRes(1);
            }
        }
    }
    /// <summary>
    /// 消除迷雾消耗 光盾道具 黑鹰入侵消耗光盾道具
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    private bool IsUseTheShield(int itemID)
    {
        // These four ids are always allowed once the CVBase level is 8 or more; below that,
        // RoleData[114] equal to 1 blocks them with message -127119.
        if (itemID == 97 || itemID == 98 || itemID == 99 || itemID == 162)
        {
            if (Game.CityMgr.BuildLevel(BuildingType.CVBase) >= 8)
                return true;

            if (Singleton<Game>.Instance.RoleData[114] == 1)
            {
                //光盾使用中
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127119);
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 点击购买按钮
    /// </summary>
    public void ClickBuyItem()
    {
        // Gold is checked against the single-item price before anything opens. State 0 opens
        // ItemBuyMoreIconUI to pick a count. Other states buy one: directly, or after a confirm
        // box when RoleData[209] is nonzero.
        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            return;
        }
        if (curItemState == 0)
        {
            ComponentBase mbase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemBuyMoreIconUI", 0);
            ItemBuyMoreIconUI IconCom = (ItemBuyMoreIconUI)mbase;
            int count = Game.ItemsMgr.ItemOwnCount(ItemId);
            IconCom.InitItemBuyMoreUI(1, ItemId, ItemBuyMoreIconOK);
        }
        else
        {
            if (Singleton<Game>.Instance.RoleData[209] != 0L)
            {
                MessageCase mBox = new MessageCase();
                mBox.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(GoldCost)), WorldUIMain.Instance.CenterCityUI, ClickBuyItem2);
            }
            else
            {
                ClickBuyItem2(null);
            }
        }
    }

    /// <summary>
    /// Callback from ItemBuyMoreIconUI: money is the total price, checked again against gold. The
    /// unboxed id and count are captured by the confirm lambda, so a later click on the box buys
    /// exactly what was chosen.
    /// </summary>
    private void ItemBuyMoreIconOK(object itemcount, object itemid, int money)
    {
        int nItemId = (int)itemid;
        int nCount = (int)itemcount;

        if (money > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            return;
        }

        if (Singleton<Game>.Instance.RoleData[209] != 0L)
        {
            MessageCase mBox = new MessageCase();
            mBox.Show(string.Format(ExlDataMgr.GetText(222), GameCoinUtil.ToQianFenHaoString(money)), WorldUIMain.Instance.CenterCityUI, (obj) =>
            {
                GameSendMsg.C2SItemBuy(nItemId, nCount);
            });
        }
        else
        {
            GameSendMsg.C2SItemBuy(nItemId, nCount);
        }
    }

    /// <summary>
    /// 点击联盟货币购买按钮
    /// </summary>
    public void ClickAllianceBtn()
    {
        // Alliance purchases check loyalty against the discounted LoyaltyCost, then share
        // ClickBuyItem2 with the gold path.
        if (LoyaltyCost > Singleton<Game>.Instance.ClientRoleInfo.loyalty)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10110);
            return;
        }
        ClickBuyItem2(null);
    }

    /// <summary>
    /// Object parameter lets MessageCase call it after a confirm. State 3 sends an alliance buy;
    /// other states open the loading overlay and buy one item for gold. Both then record this cell
    /// through GetRes.
    /// </summary>
    public void ClickBuyItem2(object obj)
    {
        if (curItemState == 3)
        {
            GameSendMsg.C2SAllianceBuyItem(ItemId);
            GetRes();
        }
        else
        {
            LittleLoading.Open();
            GameSendMsg.C2SItemBuy(ItemId, 1);
            GetRes();
        }
    }

    /// <summary>
    /// Replaces Game.ItemsMgr.UpdataItem on every call, so only the latest request's cell is kept.
    /// ItemPos must be assigned or this throws. A missing item row leaves the previous record in
    /// place.
    /// </summary>
    void GetRes(int have = 0, bool isTreasureChests = false)
    {
        ExlRow item = ExlDataMgr.Item.GetRowById(ItemId);
        if (item == null)
        {
            return;
        }
        ItemType = (int)item.GetRowField(ExlField_Item.ItemType);
        Game.ItemsMgr.UpdataItem = new UpdataItem();
        Game.ItemsMgr.UpdataItem.ItemID = ItemId;
        Game.ItemsMgr.UpdataItem.ItemParent = base.gameObject;
        Game.ItemsMgr.UpdataItem.ItemPos = ItemPos.gameObject;
        Game.ItemsMgr.UpdataItem.TreasureChests = isTreasureChests;
    }


    /// <summary>
    /// Press on the icon. In state 4, some exchange item types open a preview panel in place of the
    /// tip. Type 3 counts as handled only when a CVEquipment row exists, so a missing row falls
    /// through to the normal tip.
    /// </summary>
    public void ClickPhotoDown()
    {
        if (curItemState == 4)
        {
            bool handled = false;
            int itemtype = (int)MunitionsShopRow.GetRowField(ExlField_ExchangeConfig.ItemType);
            switch (itemtype)
            {
                case 1:
                    handled = true;
                    // The preview carrier is built from the item's Arg1 at level 1, zero exp and
                    // color quality 1.
                    int GroupId = ExlField_Item.GetItemArg1(ItemId);
                    if (ItemId > 0)
                    {
                        S2CAirCraftCarrier air = new S2CAirCraftCarrier();
                        air.exp = 0;
                        air.infoId = GroupId;
                        air.level = 1;
                        air.colorQuality = 1;
                        ComponentBase mbase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesOtherPanel",0);
                        CVDesOtherPanel temp = (CVDesOtherPanel)mbase;
                        temp.Init(air, true);
                    }
                    break;
                case 2:
                    handled = true;
                    // Builds a level-1 plane record for this id so AirInfoUI can show it without
                    // the player owning it.
                    ComponentBase mbaseA = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirItemInfoUI", 0);
                    AirInfoUI mAirInfo = (AirInfoUI)mbaseA;
                    PBItem item = new PBItem();
                    PBPlaneInfo PlaneIn = new PBPlaneInfo();
                    PlaneIn.level = 1;
                    PlaneIn.plane_id = ItemId;
                    item.item_id = ItemId;
                    item.plane = PlaneIn;
                    ExlRow p_row = ExlDataMgr.AirPlane.GetRowById(ItemId);
                    mAirInfo.InitAirInfoState(item, p_row, 0);
                    mAirInfo.SetInfoShow();
                    mAirInfo.setCheckDecBtn(true);
                    WorldUIMain.Instance.HideWeakGuide();
                    break;
                case 3: //CVEquipment
                    ExlRow CVRow = ExlDataMgr.CVEquipment.GetRowById(ItemId);
                    if (CVRow != null)
                    {
                        handled = true;
                        ComponentBase mbaseB = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Decompose/DecomposeDec",0);
                        DecomposeDec mdecomposedec = (DecomposeDec)mbaseB;
                        mdecomposedec.InitDecomposeDec(ItemId);

                    }

                    break;
                case 4://天赋
                    handled = true;
                    // Level and tier come from the item's Arg2 and Arg3; types 64 and 68 override
                    // the level with 40 and 45.
                    int TypeId = ExlField_Item.GetItemType(ItemId);
                    ComponentBase mbaseC = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHeroItemDetailUI", 0);
                    PowerAreaOtherHeroDetailUI pp = (PowerAreaOtherHeroDetailUI)mbaseC;
                    int heroId = ExlField_Item.GetItemArg1(ItemId);
                    int lev = ExlField_Item.GetItemArg2(ItemId);
                    int tier = ExlField_Item.GetItemArg3(ItemId);

                    if (TypeId == 64)//专长
                    {
                        lev = 40;
                    }
                    if (TypeId == 68)//专精
                    {
                        lev = 45;
                    }

                    // The growth row is picked by type: 62 by tier line, 63 and 64 by tier, 68 by
                    // level. Other types leave it null.
                    ExlRow gRow = null;
                    double addPoint = 0;
                    if (TypeId == 62)//天赋
                    {
                        gRow = ExlField_GeniusGrow.GetRowByLine(tier);
                    }

                    if (TypeId == 63 || TypeId == 64)//专长
                    {
                        gRow = ExlField_GeniusGrow.GetRowByQuaTier(tier);
                    }


                    if (TypeId == 68)//专精
                    {
                        gRow = ExlField_GeniusGrow.GetRowByQuaTier(lev);
                    }
                    // Levels 45 and 40 take points from the row's QuaTier field when a row exists;
                    // every other case asks GetPointByLevel, which can receive a null row.
                    if (lev == 45 && gRow != null)
                    {
                        addPoint = (int)gRow.GetRowField(ExlField_GeniusGrow.QuaTier);
                    }
                    else if (lev == 40 && gRow != null)
                    {
                        addPoint = (int)gRow.GetRowField(ExlField_GeniusGrow.QuaTier);
                    }
                    else
                    {
                        addPoint = ExlField_GeniusGrow.GetPointByLevel(gRow, lev);
                    }

                    pp.InitPowerAreaHeroDetailUI(heroId, lev, addPoint);
                    // Types 64 and 68 also show the hero item view on the detail panel.
                    if (TypeId == 64
                        || TypeId == 68)
                    {
                        pp.ShowItemHero();
                    }


                    break;
                default:
                    break;
            }
            if (handled)
            {
                return;
            }
        }
        // TipMessageMgr may open its own box for this item; if it does, the plain tip is skipped.
        if (Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(ItemId))
        {
            return;
        }

        // An empty Dec gives an untitled namedes tip at offset (10,-30); otherwise NameStr and Dec
        // show at (0,-50).
        if (Dec == string.Empty)
        {
            DesTipMgr.OnenTip(string.Empty, namedes, gameObject, new Vector3(10, -30, 0), false, true);
        }
        else
        {
            DesTipMgr.OnenTip(NameStr, Dec, gameObject, new Vector3(0, -50, 0), true, true);
        }
    }

    /// <summary>
    /// Release on the icon; pairs with ClickPhotoDown to close the tip opened on press.
    /// </summary>
    public void ClickPhotoUp()
    {
        DesTipMgr.CloseTip();
    }

    void SetBtn(bool temp)
    {
        Unlock = temp;
    }

    #region 动态增加

    public ItemInfoGroup Group;
    private int CanBuyNum;//可兑换次数
    private int FillUp;//是否补充 0为不补充 1为补充
    private int FillTime;//补充时间 小时为单位

    /// <summary>
    /// Remaining exchanges decide the dialog. Exactly 1 opens ItemCostUI. A CanBuyNum of 0, or 2 or
    /// more left, opens ItemCostMoreUI with the remainder as its count. Any other case, such as
    /// none left under a limit, opens nothing. If either window fails to open, it returns.
    /// </summary>
    public void OnMunitionShopBtnClick()
    {
        int cli = CanBuyNum - BuyNum;
        if (cli == 1)
        {
            ComponentBase mbase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/MunitionStore/ItemCostUI",0);
            if (mbase == null)
            {

                return;
            }
            ItemCostUI temp = (ItemCostUI)mbase;
            temp.InitUI(this.MunitionsShopRow, GroupID, ClickOK);
        }
        else if (CanBuyNum == 0 || cli >= 2)
        {
            ComponentBase mbase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/MunitionStore/ItemCostMoreUI", 0);
            if (mbase == null)
            {
                return;
            }
            ItemCostMoreUI temp = (ItemCostMoreUI)mbase;
            temp.InitItemCostMoreUI(this.MunitionsShopRow, GroupID, cli, ClickOK);
        }
       
    }

    /// <summary>
    /// Confirm callback from the exchange dialogs. It starts a full refill countdown only when
    /// refills are on, no countdown is running, and the owned GroupID currency covers
    /// ConsumeNumber. Owned count comes from CVMgr for item type 66 and from ItemsMgr otherwise.
    /// </summary>
    private void ClickOK()
    {
        if (FillUp == 0)
        {
            return;
        }
        if (ExchangeTime > 0)
        {
            return;
        }
        int costNum = (int)MunitionsShopRow.GetRowField(ExlField_ExchangeConfig.ConsumeNumber);
        int OwnNum = 0;
        if (ExlField_Item.GetItemType(GroupID) == 66)
        {
            OwnNum = Game.CVMgr.GetOwnEquipmentNum(GroupID);
        }
        else
        {
            OwnNum = Game.ItemsMgr.ItemOwnCount(GroupID);
        }

        if (costNum > OwnNum)
        {
            return;
        }
        ExchangeTime = FillTime * OneHour;
    }

    /// <summary>
    /// Seconds left on the refill; -1 before the first fill, and 0 or less means idle.
    /// </summary>
    int ExchangeTime = -1;
    int OneHour = 3600;
    /// <summary>
    /// realtimeSinceStartup time of the next tick, so the countdown drops by one per real second
    /// whatever the frame rate or time scale.
    /// </summary>
    float nextTime = 0;
    /// <summary>
    /// While a refill countdown runs, the name label shows the time left. When it reaches 0, every
    /// frame rewrites the full-period text and resets the counter to a full "n/n", for example
    /// "5/5" for CanBuyNum 5.
    /// </summary>
    void Update()
    {
        if (this.FillUp == 0)
        {
            return;
        }

        if (this.ExchangeTime <= 0)
        {
            this.NameLab.text = string.Format(ExlDataMgr.GetText(2001320), DateTimeExtend.ToDayHourMinuteSecondString(FillTime * OneHour));
            this.m_MunitionShopLab.text = this.CanBuyNum + "/" + this.CanBuyNum;
            return;
        }
       
        if (Time.realtimeSinceStartup > nextTime)
        {
            nextTime = Time.realtimeSinceStartup + 1f;
            ExchangeTime--;
            if (ExchangeTime > 0)
            {
                this.NameLab.text = string.Format(ExlDataMgr.GetText(2001259), DateTimeExtend.ToDayHourMinuteSecondString(ExchangeTime));
            }
        }

    }

    /// <summary>
    /// Same check as DownLoadAssetCallback, but for the exchange currency icon at IconPath.
    /// </summary>
    void DownLoaAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        if (this.IconPath.ToLower() == assetName)
        {
            this.m_MunitionShopIcon.mainTexture = GameAssetCache.LoadTexture(this.IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
        }
    }
    #endregion
}
