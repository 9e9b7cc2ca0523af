/*
 * A Unity UI panel for a single item that shows its name, description, icon and owned count, or a
 * gold price with a buy-style button when none is owned. One of the two initializers fills it from
 * the item table row and adds an optional use callback. The recall initializer also stores a
 * march, after which Update predicts the march's current land position every frame. A click then
 * does one of three things: it runs the callback (buying first if needed), sends a use or buy
 * request to the server, or sends a recall with the predicted position. While enabled it listens
 * for item updates and for march changes of the local role, and either can close the window.
 */
using UnityEngine;
using net_pb;
public class ItemSingle : ComponentBase
{
    public int ItemId;
    public GameObject Bg;
    public UILabel Title;
    public UILabel ItemName;
    public UILabel ItemDec;
    public UILabel ItemNum;
    public UILabel ItemBtnLab;
    public UILabel CostNum;
    public UITexture ItemIcon;
    public UITexture IconBack;
    public GameObject ItemPanel;
    public UIButton ItemBtn;
    public UISprite ItemBtnBgSpr;

    public bool _CloseBtnVis = true;
    /// <summary>
    /// Gold price read from the item table's Cost column by InitItemCount, only when the player
    /// owns none; every buy path compares it with ClientRoleInfo.gold first.
    /// </summary>
    private int GoldCost;

    /// <summary>
    /// Set only by InitItemSingleByRecall when a march is given; it switches Update into prediction
    /// and ClickUseItem into its recall branch, and is cleared by OnEnable, a null march or a zero
    /// targetTime.
    /// </summary>
    private bool isUpdate = false;
    private PBMarchInfo march;
    /// <summary>
    /// landPos and pixelPos hold the latest prediction made by Update, and ClickUseItem's recall
    /// branch sends them as they stand.
    /// </summary>
    private WorldUnit landPos;
    private Vector3 pixelPos;
    private WorldMarchMgr marchMgr;
    private WorldUnit start;
    private WorldUnit end;
    private Vector3 position1;
    private Vector3 position2;
    private float per;

    private void Update()
    {
        if (isUpdate)
        {//玩家预测到地块信息
            if (march == null)
            {
                isUpdate = false;
                return;
            }

            // Both endpoints are recomputed every frame from the stored march, so changes to its
            // fields are picked up without re-initialising.
            start = World.TransformLandToPixel(march.origin.x, march.origin.y);
            end = World.TransformLandToPixel(march.target.x, march.target.y);

            // The start point is always raised 64 pixels; the end point is raised the same amount
            // only for the march types listed below.
            start.y += 64;
            if (march.marchType == 3 ||
                march.marchType == 25 ||
                march.marchType == 6 ||
                march.marchType == 7 ||
                march.marchType == 9 ||
                march.marchType == 10 ||
                march.marchType == 12 ||
                march.marchType == 22 ||
                march.marchType == 28
                )
                end.y += 64;

            // Returning here keeps the division below from running with a zero denominator, and it
            // stops tracking for good until the panel is initialised again.
            if (march.targetTime == 0)
            {
                isUpdate = false;
                return;
            }

            // Both points share z = -200, so the interpolated point keeps that depth; only x and y
            // are converted back below.
            position1 = new Vector3(start.x, start.y, -200);
            position2 = new Vector3(end.x, end.y, -200);
            // Fraction of the trip done; Vector3.Lerp clamps it to 0..1, so per 0.25 gives the
            // point a quarter of the way from start to end, and a march past its target time sits
            // on the end point.
            per = march.curTime / march.targetTime;

            pixelPos = Vector3.Lerp(position1, position2, per);

            // The int casts drop the fractional pixel part before the pixel point is turned back
            // into land coordinates.
            landPos = World.TransformPixelToLand((int)pixelPos.x, (int)pixelPos.y);

        }


    }

    //增加事件监听
    void OnEnable()
    {
        // Resets tracking and owned state so a reused panel doesn't keep the previous item's
        // recall mode, then subscribes to the two server events handled below.
        isUpdate = false;
        ItemState = 0;
        _CloseBtnVis = true;
        Singleton<Game>.Instance.ItemUpdate += new Game.OnS2CItemUpdate(ItemS2CUpdate);
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += new Game.OnS2CPlayerMarchChange(Instance_S2CPlayerMarchChangeEvt);
    }
    void OnDisable()
    {
        // Removing a newly built delegate works because delegates with the same target and method
        // compare equal; DisFunction then removes the callback stored by the last initializer.
        Singleton<Game>.Instance.ItemUpdate -= new Game.OnS2CItemUpdate(ItemS2CUpdate);
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= new Game.OnS2CPlayerMarchChange(Instance_S2CPlayerMarchChangeEvt);
        DisFunction(functions);
    }
    void Instance_S2CPlayerMarchChangeEvt(PBMarchInfo info)
    {
        // Marches of other roles are ignored.
        if (info.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            panduan(info);
    }
    void panduan(PBMarchInfo march)
    {
        // States 2 and 3 return early, and so does state 1 unless the march type is 7 or 999; any
        // other march that matches WorldMarchItemUI.MarchID closes the window.
        if ((march.state == 1 && march.marchType != 7 && march.marchType != 999) ||
            march.state == 2 ||
            march.state == 3)
            return;
        if (WorldMarchItemUI.MarchID == march.marchId)
        {
            WorldUIMain.Instance.CloseUIWindow();
        }
    }

    void ItemS2CUpdate(int itemUpdateId)
    {
        // The panel closes as soon as the server reports a change for the item it shows, so a
        // stale count is never left on screen.
        if (itemUpdateId == ItemId)
            WorldUIMain.Instance.CloseUIWindow();

    }

    #region 事件
    public delegate void ItemUseFunction(object msg);

    /// <summary>
    /// Multicast callback run on use; functions keeps the last added delegate so OnDisable can
    /// remove it, and UserDatas is the argument passed on each invoke.
    /// </summary>
    ItemUseFunction ItemFunctionEvt;
    ItemUseFunction functions;
    object UserDatas;

    void InitFunction(ItemUseFunction function)
    {
        if (function != null)
        {
            ItemFunctionEvt += function;
        }
    }

    void DisFunction(ItemUseFunction function)
    {
        if (function != null)
        {
            ItemFunctionEvt -= function;
        }
    }
    #endregion
    void ClickUseItem()
    {
        // Without a tracked march the click uses or buys the item; with one it recalls that march.
        if (!isUpdate)
        {
            // With a callback, item-specific checks come first, then either buy-and-use or a
            // direct invoke.
            if (ItemFunctionEvt != null)
            {
                GameDebug.Log(ItemFunctionEvt);

                // For item 215 a chain of checks runs in order, and the first one that fails
                // pushes its message and aborts: base building level against config 166, repair
                // marches or wounded troops, store-resource marches, battle marches, stationed
                // reinforcements, then the cross-server states.
                if (ItemId == 215)
                {
                    int CurrentHosptialLvl = Game.CityMgr.BuildLevel(BuildingType.CVBase);
                    // int.Parse throws if config argument 166 is not an integer string.
                    int ItemUseHostpitalLvl = int.Parse(ExlField_GameConfig.GetArg1(166));
                    if (CurrentHosptialLvl < ItemUseHostpitalLvl)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-127048, false, ItemUseHostpitalLvl);
                        return;
                    }

                    if (Game.MyMarchListMgr.IfHaveRepariMarch() || Game.HospitalMgr.GetAllWound() > 0)//伤兵
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-127054, false);
                        return;
                    }

                    if (Game.MyMarchListMgr.IfHaveStoreRes())//随运兵 && 仓库调度
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-127064, false);
                        return;
                    }

                    if (Game.MyMarchListMgr.MyBattleMarchInfoList.Count > 0)//部队
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-127055, false);
                        return;

                    }
                    if (Game.DockMgr.GetAllReinforcesArmy(0) > 0)//停驻
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-16022, false);
                        return;
                    }
                    if (Game.CrossServerMgr.CrossState == 0 || Game.CrossServerMgr.CrossState == MeleeActivityEnum.show)//跨服
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-127056, false);
                        return;
                    }
                    if (Game.CrossServerMgr.CrossState == MeleeActivityEnum.End)//跨服结束
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-19600, false);
                        return;
                    }
                }
                // Bg is active only when InitItemCount found none owned, so the item has to be
                // bought first; gold is checked either way, and a nonzero RoleData[209] adds a
                // confirmation dialog that calls BuyAndUse when accepted.
                if (Bg.activeSelf)
                {
                    if (Singleton<Game>.Instance.RoleData[209] != 0)
                    {
                        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
                        {
                            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
                            WorldUIMain.Instance.CloseUIWindow();
                            return;
                        }
                        MessageCase BuyItemCase = new MessageCase();
                        BuyItemCase.Show(string.Format(ExlDataMgr.GetText(222), GoldCost.ToQianFenHaoString()), WorldUIMain.Instance.CenterCityUI, BuyAndUse);
                    }
                    else
                    {
                        if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
                        {
                            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
                            WorldUIMain.Instance.CloseUIWindow();
                            return;
                        }
                        BuyAndUse(null);
                    }
                }
                else
                {
                    // The item is owned, so the callback runs at once; only items 14 to 17 close
                    // the window here.
                    ItemFunctionEvt.Invoke(this.UserDatas);
                    if (ItemId == 14 || ItemId == 15 || ItemId == 16 || ItemId == 17)
                        WorldUIMain.Instance.CloseUIWindow();

                }
                // This return skips the closing call at the end, so in the callback path the
                // window stays open unless one of the branches above closed it.
                return;
            }
            else
            {

                // ItemState 0 means owned, so a use request for one unit is sent behind a loading
                // indicator; otherwise the buy path runs with the same gold and confirmation
                // rules.
                if (ItemState == 0)
                {
                    LittleLoading.Open();
                    GameDebug.Log("ItemId11111 " + ItemId);
                    GameSendMsg.C2SItemUSe(ItemId, 1);
                }
                else
                {
                    if (GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-10100, false);
                        WorldUIMain.Instance.CloseUIWindow();
                        return;
                    }
                    if (Singleton<Game>.Instance.RoleData[209] != 0)
                    {
                        MessageCase BuyItemCase = new MessageCase();
                        BuyItemCase.Show(string.Format(ExlDataMgr.GetText(222), GoldCost.ToQianFenHaoString()), WorldUIMain.Instance.CenterCityUI, ClickBuyItem2);
                    }
                    else
                    {
                        ClickBuyItem2(null);
                    }
                    return;
                }
            }
        }
        else
        {

            // Recall sends the march id together with both the predicted land cell and the raw
            // pixel point from the last Update.
            GameDebug.Log("C2SRecall " + march.marchId + " " + landPos.x + " " + landPos.y + " " + pixelPos.x + " " + pixelPos.y);

            GameSendMsg.C2SRecall(march.marchId, landPos.x, landPos.y, pixelPos.x, pixelPos.y);

            WorldUnit selectUnit = World.TransformLandToUnit(landPos.x, landPos.y);
            WorldUnit viewSelectUnit = World.TransformUnitToViewUnit(selectUnit.x, selectUnit.y);
        }

        // Reached after the server use request and after a recall, so both close the window.
        WorldUIMain.Instance.CloseUIWindow();

    }


    /// <summary>
    /// Sends a purchase of one unit of ItemId and closes the window; it takes obj only to fit the
    /// dialog callback signature.
    /// </summary>
    void ClickBuyItem2(object obj)
    {
        LittleLoading.Open();
        GameDebug.Log("ItemId " + ItemId);
        GameSendMsg.C2SItemBuy(ItemId, 1);
        WorldUIMain.Instance.CloseUIWindow();

    }
    /// <summary>
    /// Runs the registered callback with UserDatas. It is called directly with null, or as the
    /// confirm action of the purchase dialog; items 14 to 17 and 22 close the window afterwards.
    /// </summary>
    void BuyAndUse(object obj)
    {
        ItemFunctionEvt.Invoke(this.UserDatas);
        if (ItemId == 14 || ItemId == 15 || ItemId == 16 || ItemId == 17 || ItemId == 22)
            WorldUIMain.Instance.CloseUIWindow();
    }
    /// <summary>
    /// The last requested texture paths, kept so DownLoadAssetCallback can tell which texture a
    /// finished download belongs to.
    /// </summary>
    string _CurrItemIcon = string.Empty;
    string _CurrIconBack = string.Empty;
    /// <param name="itemId">传入的道具ID，将会设置界面道具的信息（有些是可以购买的道具id传入也是可以的），
    /// 点击使用按钮，可以使用该参数中传入的道具</param>
    /// <param name="function">一般道具自动使用，该表示直接使用的方法</param>
    /// <param name="userData">一般道具自动使用，该表示使用的参数</param>
    /// <param name="titleLab">如果不输入，将会采用“使用道具”内容，如果输入将会初始化该空</param>
    /// <param name="State">测试状态使用，已弃用</param>
    /// <param name="SiginDesc">测试状态使用，已弃用</param>
    public void InitItemSingle(int itemId, ItemUseFunction function = null,
        object userData = null, string titleLab = "Use Item", int State = 0, string SiginDesc = "Target"
        )
    {
        UserDatas = userData;
        // The delegate is stored before it is added, so OnDisable removes the same instance.
        functions = function;
        InitFunction(function);
        // The default "Use Item" title is replaced by table text 1714; any other string is shown
        // as given.
        if (titleLab.Equals("Use Item"))
        {
            Title.text = ExlDataMgr.GetText(1714);
        }
        else
        {
            Title.text = titleLab;
        }

        // Resets to the owned look first, and InitItemCount switches to the buy look only when
        // none is owned.
        Bg.SetActive(false);
        SetBtn(false);
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            ItemId = (int)row.GetRowField(ExlField_Item.ItemID);
            ItemName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString());
            string dec = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
            // A description of "0" is treated as empty.
            if (dec == "0")
                ItemDec.text = string.Empty;
            else
                ItemDec.text = dec;

            _CurrItemIcon = ExlField_Item.GetItemRes(ItemId);
            // The texture may not be local yet; the callback reloads it once the download
            // finishes.
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, true, true, true, true, true, null, DownLoadAssetCallback);

            InitItemCount(row);
        }
    }
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
        {
            return;
        }
        assetName = assetName.ToLower();
        // Names are compared in lower case, and only the texture whose path matches the downloaded
        // asset is reloaded.
        if (_CurrItemIcon.ToLower() == assetName)
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, true, true, true, true, true, null, DownLoadAssetCallback);
        if (_CurrIconBack.ToLower() == assetName)
            IconBack.mainTexture = GameAssetCache.LoadTexture(_CurrIconBack, true, true, true, true, true, null, DownLoadAssetCallback);

    }

    /// <summary>
    /// The background stays hidden unless IFSell is 1 and quality is not -1; quality minus 2 picks
    /// the texture, so quality 4 gives case 2. Values outside 1..5 show the background with
    /// whatever texture it already had.
    /// </summary>
    void Showback(int itemId)
    {
        IconBack.gameObject.SetActive(false);
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            int itemQuality = (int)row.GetRowField(ExlField_Item.ItemQuality);
            if ((int)row.GetRowField(ExlField_Item.IFSell) == 1 && itemQuality != -1)
            {
                int iIconBackID = itemQuality - 2;
                IconBack.gameObject.SetActive(true);
                switch (iIconBackID)
                {
                case 1:
                    _CurrIconBack = "Textures/CommonIcons/VIP-ditu(1)";
                    IconBack.mainTexture = GameAssetCache.LoadTexture(_CurrIconBack, true, true, true, true, true, null, DownLoadAssetCallback);
                    break;
                case 2:
                    _CurrIconBack = "Textures/CommonIcons/VIP-ditu(3)";
                    IconBack.mainTexture = GameAssetCache.LoadTexture(_CurrIconBack, true, true, true, true, true, null, DownLoadAssetCallback);
                    break;
                case 3:
                    _CurrIconBack = "Textures/CommonIcons/VIP-ditu(5)";
                    IconBack.mainTexture = GameAssetCache.LoadTexture(_CurrIconBack, true, true, true, true, true, null, DownLoadAssetCallback);
                    break;
                case 4:
                    _CurrIconBack = "Textures/CommonIcons/VIP-ditu(7)";
                    IconBack.mainTexture = GameAssetCache.LoadTexture(_CurrIconBack, true, true, true, true, true, null, DownLoadAssetCallback);
                    break;
                case 5:
                    _CurrIconBack = "Textures/CommonIcons/VIP-ditu(9)";
                    IconBack.mainTexture = GameAssetCache.LoadTexture(_CurrIconBack, true, true, true, true, true, null, DownLoadAssetCallback);
                    break;
                default:
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Item State 0 有 ,1 没有
    /// </summary>
    int ItemState;
    /// <summary>
    /// Linear scan of all items; the first entry with a matching id shows its count and the use
    /// label and returns, leaving ItemState as it was.
    /// </summary>
    void InitItemCount(ExlRow line)
    {

        foreach (PBItem item in Game.ItemsMgr.ItemAllList)
        {
            if (item.item_id == ItemId)
            {
                int count = item.num;
                ItemNum.text = count.ToString();
                // Green text, with RGB 61, 219, 41 out of 255, marks an owned count.
                ItemNum.color = new Color(61.0f / 255, 219.0f / 255, 41.0f / 255);
                ItemBtnLab.gameObject.SetActive(true);
                ItemBtnLab.text = ExlDataMgr.GetText(8);
                return;
            }
        }
        // No entry was found: the panel shows 0, turns on the price background and buy button,
        // sets ItemState to 1 and shows the cost with thousands separators.
        ItemNum.text = "0";
        ItemNum.color = Color.white;
        ItemBtnLab.gameObject.SetActive(false);

        Bg.SetActive(true);
        SetBtn(true);

        ItemState = 1;
        GoldCost = (int)line.GetRowField(ExlField_Item.Cost);
        CostNum.text = GoldCost.ToQianFenHaoString();

    }

    /// <summary>
    /// Same setup as InitItemSingle, plus optional march tracking for the recall button.
    /// </summary>
    public void InitItemSingleByRecall(int itemId, ItemUseFunction function = null, PBMarchInfo march = null,
        object userData = null, string titleLab = "Use Item", int State = 0, string SiginDesc = "Target")
    {
        UserDatas = userData;
        functions = function;
        InitFunction(function);

        if (titleLab.Equals("Use Item"))
        {
            Title.text = ExlDataMgr.GetText(1714);
        }
        else
        {
            Title.text = titleLab;
        }

        Bg.SetActive(false);
        SetBtn(false);
        ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
        if (row != null)
        {
            ItemId = (int)row.GetRowField(ExlField_Item.ItemID);
            ItemName.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString());
            string dec = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
            if (dec == "0")
                ItemDec.text = string.Empty;
            else
                ItemDec.text = dec;

            _CurrItemIcon = ExlField_Item.GetItemRes(ItemId);
            ItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon, true, true, true, true, true, null, DownLoadAssetCallback);

            InitItemCount(row);
        }
        // A null march leaves isUpdate as it was, which after OnEnable is false.
        if (march != null)
        {
            this.march = march;
            isUpdate = true;
        }
    }
    /// <summary>
    /// 分条件设置贴图
    /// </summary>
    /// <param name="Buy"></param>
    void SetBtn(bool Buy)
    {
        // The same sprite goes into all four button states so the look doesn't change on hover or
        // press; buy mode and use mode each use their own sprite name.
        if (Buy)
        {
            ItemBtn.normalSprite = "TY_anniu1_huang";
            ItemBtn.hoverSprite = "TY_anniu1_huang";
            ItemBtn.pressedSprite = "TY_anniu1_huang";
            ItemBtn.disabledSprite = "TY_anniu1_huang";
        }
        else
        {
            ItemBtn.normalSprite = "TY_anniu1_lv";
            ItemBtn.hoverSprite = "TY_anniu1_lv";
            ItemBtn.pressedSprite = "TY_anniu1_lv";
            ItemBtn.disabledSprite = "TY_anniu1_lv";
        }
    }
    /// <summary>
    /// 关闭对话框
    /// </summary>
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow();
    }

    /// <summary>
    /// 鼠标down效果
    /// </summary>
    public void ClickIconDown()
    {
        // ItemId 0 means no item has been set, so no tooltip is shown.
        if (ItemId == 0)
            return;
        string describle = string.Empty;
        string title = string.Empty;
        ExlRow row = ExlDataMgr.Item.GetRowById(ItemId);
        if (row != null)
        {
            // The raw description is the fallback title if formatting below throws.
            title = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString());
            try
            {
                // The description is used as a format string with the owned count filled in; a
                // malformed format string lands in the catch and the raw text is kept.
                describle = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString()), Game.ItemsMgr.ItemOwnCount(ItemId).ToQianFenHaoString());
                title = describle;
            }
            catch
            {
                GameDebug.Log("有异常了     ItemId: " + ItemId);
            }
            // Table value "0" means no text, so a description of "0" ends up as an empty title.
            if (title == "0")
                title = string.Empty;
        }
        // With no title, the tooltip has no heading and shows describle, or the item name when
        // describle is "0"; with a title, the item name is the heading and the tooltip sits 103
        // units higher.
        if (title == string.Empty)
        {
            if (describle != "0")
                DesTipMgr.OnenTip(string.Empty, describle, gameObject, new Vector3(0f, 20f, 0f), false, true);
            else
                DesTipMgr.OnenTip(string.Empty, ItemName.text, gameObject, new Vector3(0f, 20f, 0f), false, true);
        }
        else
        {
            DesTipMgr.OnenTip(ItemName.text, title, gameObject, new Vector3(0f, 20f + 103f, 0f), true, true);
        }
    }
}
