/*
 * Shows one shared tips popup for a material or carrier-equipment id, filling its labels from
 * table rows and offering buy and go-to-pirate buttons. The two static entry points store the id,
 * box id, mode flag and count in static fields, create the popup under the city center UI on first
 * use, then call the matching init method, which reads those fields. The click handlers later read
 * the same fields, so whichever entry point ran last decides what the buttons do. Ids with no
 * material row are passed on to item-specific windows instead of the popup.
 */
using UnityEngine;

public class AirTipsUI : MonoBehaviour
{

    public UILabel Title;
    public UILabel Tips1;
    public UILabel Tips2;
    public UILabel Tips3;
    public UISprite TipsBack;
    /// <summary>
    /// The single popup instance shared by every call; it is created once and afterwards only
    /// hidden and shown again.
    /// </summary>
    private static GameObject AirTips;

    /// <summary>
    /// Raw table text of '|'-separated pirate ids, parsed later by GoToPirateDetail; it is set only
    /// when a row is found.
    /// </summary>
    private string PirateIds;
    /// <summary>
    /// Holds a material id or an equipment id, depending on which entry point ran last.
    /// </summary>
    private static int MaterialId;
    private static int ItemBoxID;

    public UITable TipsTable;
    /// <summary>
    /// Chooses which window ClickBuy opens; AddAirTips clears it and AddCVEquipmentTips sets it.
    /// </summary>
    private static bool isCVEquipment = false;
    /// <summary>
    /// Read only when a sellable plain item opens ItemBuyMoreCommon.
    /// </summary>
    private static int itemCount;

    /// <summary>
    /// Material entry point: the statics must be assigned before the init call below, because init
    /// reads them rather than taking arguments.
    /// </summary>
    public static void AddAirTips(int materialId, int itemBoxID = 40)
    {
        isCVEquipment = false;
        MaterialId = materialId;
        ItemBoxID = itemBoxID;
        if (AirTips == null)
        {
            // The prefab is loaded only while no instance exists, so later calls reuse the same
            // object.
            GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirTipsUI");
            AirTips = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, prefab);
        }

        if (AirTips != null)
        {
            if (!AirTips.activeSelf)
            {
                AirTips.SetActive(true);
            }

            //初始化界面
            AirTipsUI airUI = AirTips.GetComponent<AirTipsUI>();
            airUI.InitAirTips();
        }
    }

    //初始化信息
    private void InitAirTips()
    {

        // With no row the method returns early, so the popup stays visible with the labels from
        // its previous showing.
        ExlRow dt = ExlDataMgr.Material.GetRowById(MaterialId);
        if (dt == null)
        {
            return;
        }

        // Tips2 shows the GetWay column and Tips1 shows GetWay_2.
        Title.text = ExlDataMgr.GetTranslation(dt.GetRowField(ExlField_Material.Name).ToString());
        Tips2.text = ExlDataMgr.GetTranslation(dt.GetRowField(ExlField_Material.GetWay).ToString());
        Tips1.text = ExlDataMgr.GetTranslation(dt.GetRowField(ExlField_Material.GetWay_2).ToString());
        PirateIds = dt.GetRowField(ExlField_Material.GuidePirate).ToString();
        // Material rows have no third source, so Tips3 stays hidden on this path.
        Tips3.gameObject.SetActive(false);

        // A translated text of exactly "0" counts as no entry, and its label is hidden.
        if (Tips1.text == "0")
        {
            Tips1.gameObject.SetActive(false);
        }
        else
        {
            Tips1.gameObject.SetActive(true);
        }

        if (Tips2.text == "0")
        {
            Tips2.gameObject.SetActive(false);
        }
        else
        {
            Tips2.gameObject.SetActive(true);
        }

        // Runs after the labels are toggled, so the table lays out only the rows that are active.
        TipsTable.Reposition();
    }

    //添加航母图纸的提示栏
    public static void AddCVEquipmentTips(int equipId, int itemBoxID = 40, int itemCount = 0)
    {
        isCVEquipment = true;
        MaterialId = equipId;
        //添加itemCount
        AirTipsUI.itemCount = itemCount;
        ItemBoxID = itemBoxID;
        if (AirTips == null)
        {
            GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirTipsUI");
            AirTips = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, prefab);
        }

        if (AirTips != null)
        {
            if (!AirTips.activeSelf)
            {
                AirTips.SetActive(true);
            }

            //初始化界面
            AirTipsUI airUI = AirTips.GetComponent<AirTipsUI>();
            airUI.InitCVEquipmentTips();
        }
    }

    //初始化信息
    private void InitCVEquipmentTips()
    {
        //是否是航母装备
        if (ExlField_Item.GetItemType(MaterialId) == (int)ItemFunctionType.CVEquipment)
        {
            ExlRow dt = ExlDataMgr.CVEquipment.GetRowById(MaterialId);
            if (dt == null)
            {
                return;
            }

            Title.text = ExlDataMgr.GetTranslation(dt.GetRowField(ExlField_CVEquipment.ItemName).ToString());
            Tips2.text = ExlDataMgr.GetTranslation(dt.GetRowField(ExlField_CVEquipment.GetWay).ToString());
            Tips1.text = ExlDataMgr.GetTranslation(dt.GetRowField(ExlField_CVEquipment.GetWay_2).ToString());
            Tips3.text = ExlDataMgr.GetTranslation(dt.GetRowField(ExlField_CVEquipment.GetWay_3).ToString());
            PirateIds = dt.GetRowField(ExlField_CVEquipment.GuidePirate).ToString();
            // Only carrier rows can show the third source label.
            if (Tips3.text != "0")
            {
                Tips3.gameObject.SetActive(true);
            }
            else
            {
                Tips3.gameObject.SetActive(false);
            }
        }
        else
        {
            ExlRow dt = ExlDataMgr.Material.GetRowById(MaterialId);
            // No material row: the popup is hidden and the id is handled as a plain item, with
            // unsellable items going to ItemTips and sellable ones to a buy window opened with
            // itemCount.
            if (dt == null)
            {
                CloseAirTips();
                Game.UpgradeGiftMgr.Getitem = string.Empty;

                var item = ExlDataMgr.Item.GetRowById(MaterialId);
                if (item != null)
                {
                    var itemSell = (int)item.GetRowField(ExlField_Item.IFSell);
                    // As the inline note says, an IFSell of 0 means the item cannot be sold.
                    if (itemSell == 0/*不可出售*/)
                    {
                        ItemTips(MaterialId);
                    }
                    else
                    {
                        var componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemBuyMoreCommon");
                        if (componentBase != null)
                        {
                            var itemCom = componentBase as ItemBuyMoreCommon;
                            var itemId = MaterialId;
                            itemCom.InitItemBuyMoreCommon(itemId, itemCount);
                        }
                    }
                }
                // Returning here skips the label toggling and Reposition below.
                return;
            }

            Title.text = ExlDataMgr.GetTranslation(dt.GetRowField(ExlField_Material.Name).ToString());
            Tips2.text = ExlDataMgr.GetTranslation(dt.GetRowField(ExlField_Material.GetWay).ToString());
            Tips1.text = ExlDataMgr.GetTranslation(dt.GetRowField(ExlField_Material.GetWay_2).ToString());
            PirateIds = dt.GetRowField(ExlField_Material.GuidePirate).ToString();
            Tips3.gameObject.SetActive(false);
        }

        // Shared by both branches; Tips1 and Tips2 hide on "0" just as in InitAirTips.
        if (Tips1.text == "0")
        {
            Tips1.gameObject.SetActive(false);
        }
        else
        {
            Tips1.gameObject.SetActive(true);
        }

        if (Tips2.text == "0")
        {
            Tips2.gameObject.SetActive(false);
        }
        else
        {
            Tips2.gameObject.SetActive(true);
        }

        TipsTable.Reposition();
    }

    //关闭提示
    public void CloseAirTips()
    {
        // Hides the shared static popup, whichever instance calls this.
        if (AirTips != null)
        {
            AirTips.SetActive(false);
        }
    }

    //点击去购买
    public void ClickBuy()
    {
        // The popup is hidden before either purchase window opens.
        CloseAirTips();
        if (isCVEquipment)
        {
            var componentbase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemBuyMoreUI");
            var buyMoreUI = componentbase as ItemBuyMoreUI;
            int allCount = Game.ItemsMgr.ItemOwnCount(MaterialId);
            // Opens with a starting quantity of 1 and passes BuyItemOK as the confirm callback.
            buyMoreUI.InitItemBuyMoreUI(1, MaterialId, BuyItemOK);
        }
        else
        {
            // Opens the common item window on ItemBoxID; if no window comes back, nothing else
            // happens.
            ComponentBase cur = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", 0);
            if (cur == null)
                return;
            ItemCommon Itemcommon = cur as ItemCommon;
            Itemcommon.InitItemCommon(ItemBoxID);
        }
    }

    /// <summary>
    /// Receives count first and id second as boxed objects; the casts to int throw if other types
    /// are passed.
    /// </summary>
    void BuyItemOK(object itemcount, object itemid)
    {
        var buyItemId = (int)(itemid);
        var buyItemCount = (int)(itemcount);
        GameSendMsg.C2SItemBuy(buyItemId, buyItemCount);
    }

    //点击去海盗轨迹
    public void ClickGoToPirate()
    {
        CloseAirTips();
        WorldUIMain.Instance.CloseAllUIPanel();
        // Plays the cloud transition only when the player is not already in the world view.
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.MoveCloud();
        }

        GoToPirateDetail();
    }

    //点击海盗去指引
    void GoToPirateDetail()
    {
        WorldUnit unit = new WorldUnit();
        // Split always returns at least one element, so the loop runs at least once; int.Parse
        // throws on an empty or non-numeric segment.
        string[] strIDs = PirateIds.Split('|');   //获取海盗id

        int workLevel = 5;
        int workPriNum = 0;
        for (int i = 0; i < strIDs.Length; i++)
        {
            int id = int.Parse(strIDs[i]);
            workLevel = ExlField_PirateData.GetLvByID(id);
            workPriNum = ExlField_PirateData.GetPrivateNum(id);
            // A level of 0 from the table is replaced with the fallback value 5.
            if (workLevel == 0)
            {
                workLevel = 5;
            }
            unit = Game.PirateMgr.GetPirateUnit(workLevel, workPriNum, false);

            // The first pirate unit with positive x and y becomes the target, and the rest of the
            // ids are skipped.
            if (unit != null && unit.x > 0 && unit.y > 0)
            {
                Game.PirateMgr.SetTargetPirate(unit);
                return;
            }
        }

        // Reached only when no listed pirate was found. For example, with "101|102" and neither
        // placed, the random pirate uses the level and private number read for 102.
        unit = Game.PirateMgr.GetRandomPriate(workLevel, workPriNum);
        Game.PirateMgr.SetTargetPirate(unit);
    }

    //物品的指引
    void ItemTips(int itemID)
    {
        // An id of 0 is ignored.
        if (itemID == 0)
        {
            return;
        }
        string cont = string.Empty;
        string title = string.Empty;
        {
            int itemkind = ExlField_Item.GetItemType(itemID);
            // Carrier equipment with a carrier row opens the decompose detail; if there is no row
            // it falls through to the group check further down.
            if (itemkind == (int)ItemFunctionType.CVEquipment)
            {
                var cvEuqipmentData = ExlDataMgr.CVEquipment.GetRowById(itemID);
                if (cvEuqipmentData != null)
                {
                    var componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Decompose/DecomposeDec");
                    var decomposeDec = componentBase as DecomposeDec;
                    decomposeDec.InitDecomposeDec(itemID);
                    return;
                }
            }
            //判断是不是天赋道具
            else if ((int)ItemFunctionType.GeniusGem == itemkind
                || (int)ItemFunctionType.GeniusFrag == itemkind
                || (int)ItemFunctionType.GeniusShard == itemkind
                || (int)ItemFunctionType.HeroShard == itemkind)
            {
                //天赋道具    天赋名、等级、品阶
                ComponentBase curGene = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHeroItemDetailUI");
                var itemDetailCom = curGene as PowerAreaOtherHeroDetailUI;
                // The meaning of the three Arg columns depends on the item type, as the notes
                // below explain.
                int itemMessage = ExlField_Item.GetItemArg1(itemID);
                int ItemID = ExlField_Item.GetItemArg2(itemID);
                int level = ExlField_Item.GetItemArg3(itemID);

                //如果是天赋碎片，Arg2是通用品阶，Arg3是随机天赋行
                //如果是英雄碎片，需要取成通用品阶
                if ((int)ItemFunctionType.GeniusShard == itemkind)
                {
                    // Shards replace the Arg2 value with a fixed genius type before the row
                    // lookup.
                    ItemID = (int)GeniusType.Level;
                }
                if ((int)ItemFunctionType.HeroShard == itemkind)
                {
                    ItemID = (int)GeniusType.Quatier;
                }
                ExlRow exlGrow = null;
                double geniusLeveddls = 0;
                // Gems look up the grow row by line using Arg3; fragments and genius shards look
                // it up by tier using Arg3; hero shards look it up by tier using the type value.
                if ((int)ItemFunctionType.GeniusGem == itemkind)
                {
                    exlGrow = ExlField_GeniusGrow.GetRowByLine(level);
                }
                if ((int)ItemFunctionType.GeniusFrag == itemkind
                    || (int)ItemFunctionType.GeniusShard == itemkind)
                {
                    exlGrow = ExlField_GeniusGrow.GetRowByQuaTier(level);
                }
                if ((int)ItemFunctionType.HeroShard == itemkind)
                {
                    exlGrow = ExlField_GeniusGrow.GetRowByQuaTier(ItemID);
                }

                // For the Quatier and Level types with a row, the value shown is the row's QuaTier
                // field; any other case asks GetPointByLevel, and exlGrow may be null at that
                // point.
                if (ItemID == (int)GeniusType.Quatier && null != exlGrow)
                {
                    geniusLeveddls = (int)exlGrow.GetRowField(ExlField_GeniusGrow.QuaTier);
                }
                else if (ItemID == (int)GeniusType.Level && null != exlGrow)
                {
                    geniusLeveddls = (int)exlGrow.GetRowField(ExlField_GeniusGrow.QuaTier);
                }
                else
                {
                    geniusLeveddls = ExlField_GeniusGrow.GetPointByLevel(exlGrow, ItemID);
                }

                itemDetailCom.InitPowerAreaHeroDetailUI(itemMessage, ItemID, geniusLeveddls);
                // Both shard types also switch the detail window to its hero view.
                if ((int)ItemFunctionType.GeniusShard == itemkind
                    || (int)ItemFunctionType.HeroShard == itemkind)
                {
                    itemDetailCom.ShowItemHero();
                }
                return;
            }

            //是不是舰船道具
            int itemGroup = ExlField_Item.GetItemGroup(itemID);
            if (itemGroup == (int)ItemGroupType.AirShip)
            {
                //舰船道具跳转
                int curshipid = ExlField_Item.GetItemArg1(itemID);
                //展示航母界面。
                if (itemID > 0)
                {
                    // Builds a display-only carrier record from Arg1 with level 1, zero experience
                    // and quality 1, and opens the other-carrier panel with it.
                    net_pb.S2CAirCraftCarrier item = new net_pb.S2CAirCraftCarrier();
                    item.exp = 0;
                    item.infoId = curshipid;
                    item.level = 1;
                    item.colorQuality = 1;
                    ComponentBase curitem = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesOtherPanel");
                    (curitem as CVDesOtherPanel).Init(item, true);
                }
            }
            else
            {
                //通用道具，任意游戏对象指引。

                if (Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(itemID))
                {
                    return;
                }
                //显示通用tips
                title = ExlField_Item.GetItemName(itemID, 0);
                cont = ExlField_Item.GetItemDes(itemID);
                // Without the center city UI there is no parent for the tip, so the method stops.
                if (WorldUIMain.Instance == null || WorldUIMain.Instance.CenterCityUI == null)
                {
                    return;
                }

                // With a usable title the tip shows title and description; otherwise it opens with
                // an empty header, the title as its body, and the false flag.
                if (!string.IsNullOrEmpty(title) && title != "0")
                {
                    DesTipMgr.OnenTip(title, cont, WorldUIMain.Instance.CenterCityUI, new Vector3(0, 20, 0));
                }
                else
                {
                    DesTipMgr.OnenTip("", title, WorldUIMain.Instance.CenterCityUI, new Vector3(0, 20, 0), false);
                }
            }
        }
    }
}
