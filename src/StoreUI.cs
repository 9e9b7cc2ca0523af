/*
 * Drives the store window. A row of radio buttons selects one of ten tab ids, and each Click...Btn
 * handler checks that its tab is unlocked. It then shows one of four content roots (black market,
 * item grid, carrier list, aircraft list) and fills it from ExlDataMgr tables and Game.StoreMgr.
 * Row objects are kept in pooled lists and reused; surplus rows are deactivated rather than
 * destroyed. Game events subscribed in OnEnable and removed in OnDisable feed purchases, count
 * changes, black market refreshes and promotion changes back into the open tab. A coroutine runs
 * the black market countdown and refreshes the resource labels about once a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/**
	*商城界面脚本。
	*/

public class StoreUI : ComponentBase
{
    public GameObject TopObj;
    /// <summary>
    /// Besides holding the item rows, its parent is looked up in OnEnable to find the UIScrollView
    /// that InitItem repositions.
    /// </summary>
    public GameObject ItemParents;      //道具界面的共用父物体，用于刷新和焦点锁定等等
    public UILabel BlackMarketCountDownLabel;      //黑市倒数计时
    public UIButton RefreshBlackMarketBtn;        //刷新黑市道具按钮
    public UILabel FreeBtnLabel;
    public UILabel GoldBtnLabel;

    public GameObject ItemsObj;
    public GameObject BlackMarketObj;
    public GameObject AirCarrierObj;    //航母加速器
    public GameObject AirsObj;    //飞机加速器
    public GameObject BlackMarketParent;
    public GameObject AirCarrierParent;
    public GameObject AirsParent;
    public UIPanel AirsPanel;
    public UILabel MyElectric;  //我拥有的电
    public UILabel MyOil;  //我拥有的油
    public UILabel MyUranium;  //我拥有的铀矿
    public UILabel[] LabName;   //商店导航列表
    public UIRadioButton[] radioBtn;    //商店按钮数组
    public GameObject[] RedPoint;  //按钮上的圈圈数组
    public GameObject[] Stars;  //按钮上的星星
    public GameObject BlackMarketPoint;  //黑市按钮上的圈圈
    public GameObject BlackMarketStar;  //黑市按钮上的星星
    public UIWrapContent wrapcontent;

    /// <summary>
    /// Loaded once in Awake; each instance is one wrap-content row holding two items, and
    /// ItemGuidInterface also instantiates it for the guide item.
    /// </summary>
    private GameObject ItemListPrefab;       //道具列表的预设
    private GameObject cvResearchlistPrefab;     //航母图纸的预设
    private GameObject ShopChipPrefab;      //飞机图纸的预设

    /// <summary>
    /// Set by the item tabs: only ClickTreasuresItemBtn sets it true, the others set it false.
    /// </summary>
    private bool ifTreasures;   //道具是否是宝箱类型
    /// <summary>
    /// Found in OnEnable, so InitItem and ItemDestroyTabel depend on OnEnable having run first.
    /// </summary>
    private UIScrollView sView;    //道具界面滑动组件
    private UIPanel _SoftClipPanel;   //UIPanel控制组件

    private BlackMarketStoreItem _BlackMarketStoreItem;  //限时稀有物品
    private ItemInfoGroup TempItemInfoGroup;        //当前拖动的itemInfoGroup
    private float LastPositionY;        //最后点击时的位置Y坐标
    private float CurrentPositionY;     //当前的位置
    private float Y;        //Y坐标
    /// <summary>
    /// Promotion widgets are created lazily on the first tab visit that has a promotion row, then
    /// shown or hidden on later visits.
    /// </summary>
    private StoreAir PromotionAir;
    private CVResearchList PromotionAirCarrier;
    private StoreItem PromotionItem;
    /// <summary>
    /// Pool of wrap-content rows, filled once with AddCount entries by Inititemdata and searched by
    /// ItemS2CUpdate to refresh item counts.
    /// </summary>
    private List<ItemInfoGroup> ItemGroupList = new List<ItemInfoGroup>();
    private List<CVResearchList> CVList = new List<CVResearchList>();
    /// <summary>
    /// Number of physical rows in the item grid; at two items per row, a list of 16 or more items
    /// switches the wrap content into recycling mode.
    /// </summary>
    private int AddCount = 8;
    private string Blue = "[84F8FF]";
    /// <summary>
    /// NGUI colour tag prefixed to the countdown time in CountSeconds.
    /// </summary>
    private string Green = "[A0FF83]";
    /// <summary>
    /// Pool of black market rows; its index matches the slot index in
    /// Game.StoreMgr.BlackMarketItemList.
    /// </summary>
    private List<BlackMarketItem> BlackMarketItemList = new List<BlackMarketItem>();
    private List<AirChipItemBigList> shopChipList = new List<AirChipItemBigList>();
    private GameObject BlackMarketItemPrefab;       //黑市物品预设
    /// <summary>
    /// Tab id of the latest request; the click handlers set it before the unlock check, so on a
    /// rejected click it keeps the rejected id.
    /// </summary>
    private int ShopGroupId;
    /// <summary>
    /// Tab id of the last accepted click; UnOpen and RefreshSaleItem use it to restore or rebuild
    /// that tab.
    /// </summary>
    private int LastGroupId;
    /// <summary>
    /// Item ids for the open item tab, filtered and sorted by rank; row n of the wrap content shows
    /// entries 2n and 2n+1.
    /// </summary>
    private List<int> TempItemList = new List<int>();
    /// <summary>
    /// Gold price of the next black market refresh, set by setRefreshBtn and checked by
    /// RefreshBlackMarket.
    /// </summary>
    private int GoldCost;
    /// <summary>
    /// Number of wrap-content rows the item list needs, i.e. TempItemList.Count divided by two and
    /// rounded up.
    /// </summary>
    private int MaxCount;
    private string TempText = string.Empty;
    /// <summary>
    /// Pending single-slot black market updates; each one is consumed by a delayed
    /// RefreshOneBlackItem.
    /// </summary>
    private Queue<net_pb.PBIntKeyValue> BlackItems = new Queue<net_pb.PBIntKeyValue>();
    private GameObject titlePrefab;
    public CommonUITitleSmall uiTitle;

    /// <summary>
    /// Language and wrap-content subscriptions made here last for the object's lifetime and are
    /// removed in OnDestroy, unlike the game events tied to OnEnable and OnDisable.
    /// </summary>
    void Awake()
    {
        cvResearchlistPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVResearchList");
        ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemTwoList");
        ShopChipPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirChipItemBigList");
        Singleton<Game>.Instance.ChangeLanguageEvt += RefreshLanguage;   //更新文本
        wrapcontent.onInitializeItem += InitStoreGroup;
        TempText = ExlDataMgr.GetText(2306);  //2：刷新消耗1000[ebebeb]
    }

    //释放事件注册与缓存
    void OnDestroy()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt -= RefreshLanguage;   //更新文本
        wrapcontent.onInitializeItem -= InitStoreGroup;
    }

    /// <summary>
    /// Fills the tab labels once and binds the black market refresh button to RefreshBlackMarket.
    /// </summary>
    void Start()
    {
        InitItemGrop();
        UIEventListener.Get(RefreshBlackMarketBtn.gameObject).onClick = RefreshBlackMarket;
    }

    /// <summary>
    /// Opens the black market tab. Toggling TopObj off and then on, when it starts active,
    /// deactivates and reactivates it, so the OnDisable and OnEnable handlers of components under
    /// it run again.
    /// </summary>
    public void Init()
    {
        InitFristBtn();   //默认选择黑市按钮
        SetVisable(TopObj, false);
        SetVisable(TopObj, true);        
    }

    /// <summary>
    /// Marks the first radio button and builds the black market tab, then adds the small title
    /// prefab under TopObj only if no title exists yet.
    /// </summary>
    private void InitFristBtn()
    {
        radioBtn[0].Set(true);
        ClickMarketBtn();

        if (titlePrefab == null)
        {
            titlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Store/StoreCommonUITitleSmall");
        }
        if (uiTitle == null)
        {
            uiTitle = NGUITools.AddChild(TopObj, titlePrefab).GetComponent<CommonUITitleSmall>();
        }
    }

    //更新文本
    private void RefreshLanguage()
    {
        InitItemGrop();
    }

    //商城资源显示
    private void InitRes()
    {
        MyOil.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone());
        MyElectric.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood());
        MyUranium.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());
    }

    /// <summary>
    /// Every handler added here is removed in OnDisable, so store events update the view only while
    /// the window is active.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.ItemBuySuccess += ItemBuySuccess;
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        Singleton<Game>.Instance.UpdateBlackItemEve += PrepareRefreshOneBlackItem;
        Singleton<Game>.Instance.InitBlackItemsEve += RefreshBlackItems;
        Singleton<Game>.Instance.S2CShopPromotionEvent += RefreshSaleItem;
        Singleton<Game>.Instance.S2CGetCVEvent += GetCV;      //获得航母图纸的信息
        Singleton<Game>.Instance.AirItemAdd += GetAAir;

        // The scroll view sits on ItemParents' parent; its UIPanel is cached only the first time
        // one is found.
        if (ItemParents != null) { sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>(); }
        if (sView != null && _SoftClipPanel == null) { _SoftClipPanel = sView.GetComponent<UIPanel>(); }

        // Resource labels and the red point are refreshed on every activation because they may
        // have changed while the window was hidden.
        InitRes();
        ShowRedLight();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.ItemBuySuccess -= ItemBuySuccess;
        Singleton<Game>.Instance.UpdateBlackItemEve -= PrepareRefreshOneBlackItem;
        Singleton<Game>.Instance.InitBlackItemsEve -= RefreshBlackItems;
        Singleton<Game>.Instance.S2CShopPromotionEvent -= RefreshSaleItem;
        Singleton<Game>.Instance.S2CGetCVEvent -= GetCV;      //获得航母图纸的信息
        Singleton<Game>.Instance.AirItemAdd -= GetAAir;
    }
    //购买成功
    void ItemBuySuccess(int successID)
    {
        if (Game.ItemsMgr.UpdataItem != null && Game.ItemsMgr.UpdataItem.ItemID == successID)  //is_new
        {
            Singleton<GetResAndGoosMgr>.Instance.ShowItemEffect(Game.ItemsMgr.UpdataItem.ItemParent.transform, Game.ItemsMgr.UpdataItem.ItemPos.transform, Game.ItemsMgr.UpdataItem.ItemID, 1, base.gameObject);
        }
    }

    //商店界面关闭后将某一个表格的索引位置初始化，防止下次界面打开后表格显示有问题
    void ItemDestroyTabel()
    {
        if (sView != null) { sView.ResetPosition(); }
    }

    /// <summary>
    /// The first block plays the gain effect for the updated item unless it is a treasure chest.
    /// The loop then refreshes that item's count in whichever visible slot shows it.
    /// </summary>
    void ItemS2CUpdate(int itemId)
    {
        if (Game.ItemsMgr.UpdataItem != null && Game.ItemsMgr.UpdataItem.ItemID == itemId)
        {
            if (Game.ItemsMgr.UpdataItem.TreasureChests == false)
            {
                // When ItemParent or ItemPos is missing the method returns here, which also skips
                // the count refresh loop below.
                if (Game.ItemsMgr.UpdataItem == null || Game.ItemsMgr.UpdataItem.ItemParent == null || Game.ItemsMgr.UpdataItem.ItemPos == null)
                {
                    return;
                }
                Singleton<GetResAndGoosMgr>.Instance.ShowItemEffect(Game.ItemsMgr.UpdataItem.ItemParent.transform, Game.ItemsMgr.UpdataItem.ItemPos.transform, Game.ItemsMgr.UpdataItem.ItemID, 1, base.gameObject);
            }
        }


        // Each group holds two slots; at most one slot per group is refreshed, and the search
        // continues with the next group.
        foreach (ItemInfoGroup group in ItemGroupList)
        {
            if (group != null)
            {
                if (group.Iteminfo[0] != null && group.Iteminfo[0].ItemId == itemId)//根据itemid直接刷新数量
                {
                    group.Iteminfo[0].InitItemList(itemId, 0, 1);
                    continue;
                }
                if (group.Iteminfo[1] != null && group.Iteminfo[1].ItemId == itemId)//根据itemid直接刷新数量
                {
                    group.Iteminfo[1].InitItemList(itemId, 0, 1);
                    continue;
                }
            }
        }
    }
    
    //黑市初始化
    void RefreshBlackItems()
    {
        Invoke("CloseLittleLoading", 2);
        // Outside the black market tab (id 1) nothing is rebuilt; the rows are rebuilt when that
        // tab is next clicked.
        if (ShopGroupId != 1) return;
        //跟新刷新按钮
        setRefreshBtn();
        //跟新计时
        SetRefreshTime();
        //跟新物品
        for (int i = 0; i < Game.StoreMgr.BlackMarketItemList.Count; i++)
        {
            //创建新的
            if (i >= BlackMarketItemList.Count)
            {
                GameObject blackMarketItemObj = NGUITools.AddChild(BlackMarketParent, BlackMarketItemPrefab);
                BlackMarketItem _BlackMarketItem = blackMarketItemObj.GetComponent<BlackMarketItem>();
                BlackMarketItemList.Add(_BlackMarketItem);
                // Rows animate in with a staggered delay of 0.3 seconds per slot, e.g. slot 2
                // waits 0.6 seconds.
                _BlackMarketItem.refreshBlackMarket(Game.StoreMgr.BlackMarketItemList[i],i*0.3f);
            }
            else
            {
                BlackMarketItemList[i].refreshBlackMarket(Game.StoreMgr.BlackMarketItemList[i],i*0.3f);
            }
        }

        //清除无用
        for (int i = Game.StoreMgr.BlackMarketItemList.Count; i < BlackMarketItemList.Count; i++)
        {
            if(BlackMarketItemList[i])BlackMarketItemList[i].gameObject.SetActive(false);
        }
    }

    // 判断是否需要加入该唯一商品
    void JudgeJfAddBlackStoreItem()
    {
        bool inshow = Game.StoreMgr.ifHaveBlackMarketGoldGift();
        ShowBlackMarketLight(inshow);
        if (inshow)
        {
            if (_BlackMarketStoreItem == null)
            {
                GameObject blackMarketItemObj = GameAssetCache.LoadPrefab("Prefabs/Store/BlackMarketStoreItem") as GameObject;
                GameObject blackStoreItem = NGUITools.AddChild(BlackMarketParent, blackMarketItemObj);
                _BlackMarketStoreItem = blackStoreItem.GetComponent<BlackMarketStoreItem>();
                BlackMarketParent.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
            }
            else if (!_BlackMarketStoreItem.gameObject.activeSelf)
            {
                _BlackMarketStoreItem.gameObject.SetActive(true);
                BlackMarketParent.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
            }

            _BlackMarketStoreItem.InitBlackMarketStoreItem(this);
        }
        else if (_BlackMarketStoreItem != null && _BlackMarketStoreItem.gameObject.activeSelf)
        {
            _BlackMarketStoreItem.gameObject.SetActive(false);
            BlackMarketParent.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
        }
    }

    //设置黑市亮光和星光
    private void ShowBlackMarketLight(bool visable)
    {
        BlackMarketPoint.SetActive(false);
        BlackMarketStar.SetActive(false);
        if (visable)
        {
            BlackMarketPoint.SetActive(true);
            Invoke("ShowBlackMarketStar", 0.5f);
        }
    }

    private void ShowBlackMarketStar()
    {
        BlackMarketStar.SetActive(true);
    }

    // 接到通知则先加入队列
    private void PrepareRefreshOneBlackItem(net_pb.PBIntKeyValue info)
    {
        BlackItems.Enqueue(info);
        Invoke("RefreshOneBlackItem", 1);
    }

    //刷新启用前等待的物品
    void RefreshOneBlackItem()
    {
        Invoke("CloseLittleLoading", 0.5f);
        if (BlackItems.Count == 0)
        {
            return;
        }
        net_pb.PBIntKeyValue info = BlackItems.Dequeue();
        for (int i = 0; i < Game.StoreMgr.BlackMarketItemList.Count; i++)
        {
            // The key is a 1-based slot number: key 3 updates BlackMarketItemList[2].
            if (i == info.key - 1)
            {
                BlackMarketItemList[i].refreshBlackMarket(info.value, 0);
            }

        }
    }

    //促销信息刷新
    private void RefreshSaleItem(int Saleid)
    {
        ShowRedLight();
        switch (LastGroupId)
        {
            case 1: ClickMarketBtn(); break;
            case 2: ClickAuctionBtn(); break;
            case 3: ClickAirCarrierBtn(); break;
            case 4: ClickAirBtn(); break;
            case 5: ClickAirMaterialBtn(); break;
            case 6: ClickSpecialItemBtn(); break;
            case 7: ClickResourItemBtn(); break;
            case 8: ClickSpeedUpItemBtn(); break;
            case 9: ClickWarItemBtn(); break;
            case 10: ClickTreasuresItemBtn(); break;
            default:
                break;
        }
    }

    private static Predicate<net_pb.PBItem> rt;


    /// <summary>
    /// 接收到拥有的航母图纸
    /// </summary>
    /// <param name="newinfo"></param>
    void GetCV(net_pb.S2CAirCraftCarrier newinfo)
    {
        // Loading is closed even when the carrier id has no CVData row; only a found row closes
        // the other panels and shows the success panel.
        LittleLoading.Close();
        ExlRow row = ExlDataMgr.CVData.GetRowById(newinfo.infoId);
        if (row != null)
        {
            //消除TipHelp界面
            WorldUIMain.Instance.CloseAllUIPanel();
            WorldUIMain.Instance.CloseAllWindows();
            GameObject cvsuccessPanel = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVGetSuccessPanel");
            GameObject cvsuccessobj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, cvsuccessPanel);
            cvsuccessobj.GetComponent<CVGetSuccessUI>().Init(row, newinfo.colorQuality);
            Singleton<MessageTotalMgr>.Instance.PushMessage(222,false,row.GetRowField(ExlField_CVData.CVImageID));
        }

    }

    /// <summary>
    /// Only the plane id of the added item is used; the effect is built for a level 1 plane.
    /// </summary>
    void GetAAir(net_pb.PBItem Equip)
    {
        GetAPlane(Equip.plane.plane_id);
    }

    /// <summary>
    /// 获得飞机显示光效
    /// </summary>
    /// <param name="itemID"></param>
    private void GetAPlane(int itemID)
    {
        //消除TipHelp界面
        WorldUIMain.Instance.CloseAllUIPanel();
        net_pb.PBHavePlaneInfo HavePlane = new net_pb.PBHavePlaneInfo();
        net_pb.PBPlaneInfo plane = new net_pb.PBPlaneInfo();
        plane.level = 1;
        plane.plane_id = itemID;
        HavePlane.info = plane;
        GetAPlane(HavePlane);
    }

    /// <summary>
    /// 显示获得飞机的光效
    /// </summary>
    /// <param name="air">获得的飞机信息</param>
    private void GetAPlane(net_pb.PBHavePlaneInfo air)
    {
        GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Factory/AirEffect");
        GameObject getCVObj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, prefab);
        getCVObj.GetComponent<AirEffect>().InitAirEffect(air);
    }



    /// <summary>
    /// 左边导航列表初始化
    /// </summary>
    private void InitItemGrop()
    {
        for (int i = 0; i <= ExlDataMgr.ShopGroup.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.ShopGroup.GetRowByIndex(i);
            if (row != null)
            {
                int showOrder = (int)row.GetRowField(ExlField_ShopGroup.ShowOrder);
                if (LabName.Length >= showOrder)
                {
                    LabName[showOrder - 1].text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_ShopGroup.GroupName).ToString());
                }
            }
        }
        TempText = ExlDataMgr.GetText(2306);  //2：刷新消耗1000[ebebeb]
    }

    /// <summary>
    /// 为UI Button添加使用道具的事件
    /// </summary>
    /// <param name="itemId"></param>
    private void ClickUseItem(int itemId)
    {
        LittleLoading.Open(10);
        int useCount = 1;
        bool type = ExlField_Item.GetItemTypeState(itemId);
        if (type)  //组合类型
        {
            useCount = Game.ItemsMgr.ItemOwnCount(itemId);
        }

        if (World.Instance.IsMyWorldLandInSenLin(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y))
        {
            LittleLoading.Close();
            if (ExlField_Item.GetItemType(itemId) == 25 || ExlField_Item.GetItemType(itemId) == 26 || ExlField_Item.GetItemType(itemId) == 29)
            {
                string tex = ExlDataMgr.GetText(1720);
                Game.S2CErrorBox(tex);
                return;
            }
        }
        GameSendMsg.C2SItemUSe(itemId, useCount);
    }

    /// <summary>
    ///  ItemInfo中事件为itemInfoGroup提供的购买事件
    /// </summary>
    /// <param name="itemId">道具的ID</param>
    private void ClickBuyItem(int itemId)
    {
        LittleLoading.Open(10);
        GameSendMsg.C2SItemBuy(itemId, 1);
    }

    /// <summary>
    /// 设置道具界面显示道具的类别
    /// </summary>
    private void InitItemByReadExl()
    {
        int groupId = ExlField_ShopGroup.GetItemGroup(ShopGroupId);
        if (groupId > 0)
        {
            InitItem(groupId);
        }
    }

    /// <summary>
    /// 初始化道具界面显示道具
    /// </summary>
    /// <param name="groupId">道具的类型</param>
    private void InitItem(int groupId)
    {
        if (TempItemList.Count != 0)
        {
            TempItemList.Clear();
        }

        //商城促销数据
        ExlRow goodRow = Game.StoreMgr.GetPromotionLine(ShopGroupId);
        if (goodRow != null)
        {
            // The promotion row is added under ItemParents and reused on later calls; tabs without
            // a promotion line only hide it.
            if (PromotionItem == null) { PromotionItem = StoreItem.AddStoreItem(ItemParents); }
            else { PromotionItem.gameObject.SetActive(true); }
            PromotionItem.InitStoreItem(goodRow);
        }
        else
        {
            if (PromotionItem != null) { PromotionItem.gameObject.SetActive(false); }
        }

        //编辑普通商城道具表格
        int cvLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        for (int i = 0; i <= ExlDataMgr.Item.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Item.GetRowByIndex(i);
            if (row != null)
            {
                int itemId = (int)row.GetRowField(ExlField_Item.ItemID);
                if ((int)row.GetRowField(ExlField_Item.ItemGroup) == groupId
                    && (int)row.GetRowField(ExlField_Item.IFSell) == 1)
                {
                    if (!Singleton<Game>.Instance.IfInAuditService() || (int)row.GetRowField(ExlField_Item.ItemType) != 30)
                    {
                        if ((int)row.GetRowField(ExlField_Item.ShowLevel) <= cvLevel)
                        {
                            TempItemList.Add(itemId);
                        }
                    }
                }
            }
        }
        // Ascending Rank order decides which items share a row: after sorting, items 0 and 1 form
        // row 0, and so on.
        TempItemList.Sort(SortByRank);
        Inititemdata();
        sView.RepositionLate();

    }

    /// <summary>
    /// Orders item ids by their Item table Rank, lowest first; if either id has no row, the pair
    /// counts as equal.
    /// </summary>
    private int SortByRank(int a, int b)
    {
        ExlRow aRow = ExlDataMgr.Item.GetRowById(a);
        ExlRow bRow = ExlDataMgr.Item.GetRowById(b);
        if (aRow != null && bRow != null)
        {
            int aRank = (int)aRow.GetRowField(ExlField_Item.Rank);
            int bRank = (int)bRow.GetRowField(ExlField_Item.Rank);
            if (aRank > bRank) return 1;
            else if (aRank < bRank) return -1;
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// 初始化数据wrapcontent
    /// </summary>
    private void Inititemdata()
    {
        //开始创建Content
        if (wrapcontent.transform.childCount == 0)
        {
            for (int i = 0; i < AddCount; i++)
            {
                GameObject go = NGUITools.AddChild(wrapcontent.transform.gameObject, ItemListPrefab);
                go.transform.localPosition = new Vector3(0, -145 * i, 0);
                go.name = "ItemInfoGroup" + i;
                ItemInfoGroup iig = go.GetComponent<ItemInfoGroup>();                
                ItemGroupList.Add(iig);
            }
        }
        else
        {
            for (int i = 0; i < ItemGroupList.Count; i++)
            {               
                GameObject go = ItemGroupList[i].gameObject;
                go.transform.localPosition = new Vector3(0, -145 * i, 0);
                go.name = "ItemInfoGroup" + i;
            }
        }

        // Two items per row, rounded up: 17 items give MaxCount 9 and minIndex -8, because the
        // wrap content counts real indices downwards from 0.
        MaxCount = TempItemList.Count / 2;
        if (TempItemList.Count % 2 == 1)
        {
            MaxCount++;
        }
        //设置minIndex
        wrapcontent.minIndex = -(MaxCount - 1);
        //刷新数据
        if (TempItemList.Count >= 2 * AddCount)
        {
            wrapcontent.enabled = true;
            wrapcontent.itemSize = 145;
            wrapcontent.maxIndex = 0;
            for (int i = 0; i < ItemGroupList.Count; i++)
            {
                GameObject go = ItemGroupList[i].gameObject;
                if (!go.activeSelf)
                {
                    go.SetActive(true);
                }
                InitStoreGroup(go, i, -i);
            }
        }
        else
        {
            wrapcontent.enabled = false;
            for (int i = 0; i < ItemGroupList.Count; i++)
            {
                GameObject go = ItemGroupList[i].gameObject;
                if (!go.activeSelf)
                {
                    go.SetActive(true);
                }
                InitStoreGroup(go, i, -i);
            }
        }
    }

    /// <summary>
    /// 回调函数  
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wapindex"></param>
    /// <param name="realindex">负数[0到n]</param>
    private void InitStoreGroup(GameObject go, int wapindex, int realindex)
    {
        int index = -realindex;
        if (index < 0 || index >= MaxCount)
        {
            go.SetActive(false);
            return;
        }
        ItemInfoGroup iig = go.GetComponent<ItemInfoGroup>();
        if (iig != null)
        {
            iig.ResetItemInfoGroup();
            int index1 = index * 2;
            int index2 = index * 2 + 1;
            if (TempItemList.Count > index1)
            {
                iig.InitItemInfo(TempItemList[index1], 0, 1);
            }
            if (TempItemList.Count > index2)
            {
                iig.InitItemInfo(TempItemList[index2], 0, 1);
            }
        }
        else
        {
            Debug.Log("wrapcontent == null");
        }
    }

    /// <summary>
    /// The refresh button is updated before the unlock check, so it changes even when the tab is
    /// refused.
    /// </summary>
    private void ClickMarketBtn()
    {
        setRefreshBtn();
        ShopGroupId = 1;
        if (!ExlField_ShopGroup.IfUnlockByID(ShopGroupId))
        {
            UnOpen();
            return;
        }
        LastGroupId = ShopGroupId;

        SetVisable(BlackMarketObj, true);
        SetVisable(ItemsObj, false);
        SetVisable(AirCarrierObj, false);
        SetVisable(AirsObj, false);

        ChangeRadioBtn();
        if (BlackMarketItemPrefab == null)
        {
            BlackMarketItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Store/BlackMarketItem");
        }
        SetRefreshTime();
        JudgeJfAddBlackStoreItem();
        // Only slots whose item ShowLevel does not exceed the CV base level are listed, so
        // TempList can be shorter than the server's slot list.
        bool Addnew = false;
        List<int> TempList = new List<int>();
        int  cvLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        for (int i = 0 ; i < Game.StoreMgr.BlackMarketItemList.Count ;i++)
        {
            ExlRow row = ExlDataMgr.BlackGoods.GetRowById( Game.StoreMgr.BlackMarketItemList[i]);
            if (row != null)
            {
                int itemid = (int) row.GetRowField(ExlField_BlackGoods.ItemID);
                ExlRow item = ExlDataMgr.Item.GetRowById(itemid);
                if(item!= null)
                {
                    if ((int)item.GetRowField(ExlField_Item.ShowLevel) <= cvLevel)
                    {
                        TempList.Add(Game.StoreMgr.BlackMarketItemList[i]);
                    }
                }
            }
        }

        for (int i = 0; i < TempList.Count; i++)
        {
            if (i >= BlackMarketItemList.Count)
            {
                Addnew = true;
                GameObject blackMarketItemObj = NGUITools.AddChild(BlackMarketParent, BlackMarketItemPrefab);
                // New rows are placed 150 units apart starting at -150: slot 0 at -150, slot 2 at
                // -450.
                blackMarketItemObj.transform.localPosition = new Vector3(0, (-150) * i - 150, 0);
                BlackMarketItem _BlackMarketItem = blackMarketItemObj.GetComponent<BlackMarketItem>();
                BlackMarketItemList.Add(_BlackMarketItem);
                if (i == 0)
                {
                    // The first row's buy button gets a fixed name so the guide can find it.
                    _BlackMarketItem.BuyBtn.name = "GuideBuyBtn";
                }
                _BlackMarketItem.InitBlackMarketItem(TempList[i], i);
            }
            else
            {
               BlackMarketItemList[i].InitBlackMarketItem(TempList[i],i);
               
            }
        }
        //子物体大小有变化
        if (Addnew)
        {                     
            BlackMarketParent.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();           
        }
        for (int i =  TempList.Count ; i <  BlackMarketItemList.Count ; i++)
        {
            if (BlackMarketItemList[i]) BlackMarketItemList[i].gameObject.SetActive(false);
        }
        // During guide section 9, the guide is opened 0.35 seconds after the rows are built, when
        // the current task number is 3032 or quest 2313 is unfinished.
        if (SectionTaskBtn.Instance != null)
        {
            int currentTaskNum = SectionTaskBtn.Instance.GetTaskTypeByID();
            int SectionNum = SectionTaskBtn.Instance.GetThisSectionByID();
            if (SectionNum == 9 )
            {
                if (currentTaskNum == 3032 || Game.QuestMgr.IfFinishQuestById(2313) == false)
                {
                    Invoke("OpenGuide", 0.35f);
                }
            }
        }
    }

    //自动指引黑市购买按钮
    void OpenGuide()
    {
        if(UIGuideMgr.Instance != null)
        UIGuideMgr.Instance.judgeType(212,1033);
    }

    /// <summary>
    /// Accepting this tab hides all four content roots; it has no list of its own.
    /// </summary>
    private void ClickAuctionBtn()
    {
        ShopGroupId = 2;
        if (!ExlField_ShopGroup.IfUnlockByID(ShopGroupId))
        {
            UnOpen();
            return;
        }
        LastGroupId = ShopGroupId;

        SetVisable(BlackMarketObj, false);
        SetVisable(ItemsObj, false);
        SetVisable(AirCarrierObj, false);
        SetVisable(AirsObj, false);
        ChangeRadioBtn();
    }

    private void ClickAirCarrierBtn()
    {
        ShopGroupId = 3;
        // The required level is read from GameConfig arg2 and parsed with int.Parse, which throws
        // if the value is not an integer. This level check runs before the unlock check, and a
        // failed check restores the previous radio button.
        int lv = int.Parse(ExlField_GameConfig.GetArg2(89));
        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < lv)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127006);  //"航母建造所等级不足，不能进入"
            radioBtn[LastGroupId - 1].Set(true);
            return;
        }
        if (!ExlField_ShopGroup.IfUnlockByID(ShopGroupId))
        {
            UnOpen();
            return;
        }
        LastGroupId = ShopGroupId;


        SetVisable(BlackMarketObj, false);
        SetVisable(ItemsObj, false);
        SetVisable(AirCarrierObj, true);
        SetVisable(AirsObj, false);
        ChangeRadioBtn();

        // 促销
        ExlRow goodRow = Game.StoreMgr.GetPromotionLine(ShopGroupId);
        if (goodRow != null)
        {
            if (PromotionAirCarrier == null)
            {
                GameObject cvObj = NGUITools.AddChild(AirCarrierParent, cvResearchlistPrefab);
                PromotionAirCarrier = cvObj.GetComponent<CVResearchList>();
            } else { PromotionAirCarrier.gameObject.SetActive(true); }
            PromotionAirCarrier.SetPromotion(goodRow, true);
        }
        else
        {
            if (PromotionAirCarrier != null) { PromotionAirCarrier.gameObject.SetActive(false); }
        }

        int index = 0;
        // CVData rows are walked from the highest index down, so later rows appear first. Only
        // rows with BuyWay 1 or 2 are listed, and CVImageID 10010 is skipped.
        for (int i = ExlDataMgr.CVData.GetRowCount(); i >= 0; i--)
        {
            ExlRow row = ExlDataMgr.CVData.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(ExlField_CVData.CVImageID) != 10010)
             {
                 int buyWay = 0;
                 buyWay = (int)row.GetRowField(ExlField_CVData.BuyWay);

                 if (buyWay == 1 || buyWay == 2)
                {
                    // index counts only listed rows, so the pooled CVList entries are reused in
                    // listing order and new ones are created only past the pool's end.
                    if (index < CVList.Count)
                    {
                        if (!CVList[index].gameObject.activeSelf)
                        {
                            CVList[index].gameObject.SetActive(true);
                        }
                        CVList[index].Init(row, false);
                        // Each row's GuideTarget is named after its CVPieceID so the guide can
                        // find a specific carrier.
                        CVList[index].GuideTarget.name = "CVResearchList" + row.GetRowField(ExlField_CVData.CVPieceID).ToString();
                    }
                    else
                    {
                        GameObject cvObj = NGUITools.AddChild(AirCarrierParent, cvResearchlistPrefab);
                        CVResearchList cv = cvObj.GetComponent<CVResearchList>();
                        cv.Init(row, false);
                        cv.GuideTarget.name = "CVResearchList" + row.GetRowField(ExlField_CVData.CVPieceID).ToString();
                        CVList.Add(cv);

                    }
                    index++;
                }
            }
        }

        AirCarrierParent.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }

    private void ClickAirBtn()
    {
        ShopGroupId = 4;
        if (!ExlField_ShopGroup.IfUnlockByID(ShopGroupId))
        {
            UnOpen();
            return;
        }
        LastGroupId = ShopGroupId;

        SetVisable(BlackMarketObj, false);
        SetVisable(ItemsObj, false);
        SetVisable(AirCarrierObj, false);
        SetVisable(AirsObj, true);
        ChangeRadioBtn();

        // Timed-sale chips come first, then permanent ones, each part sorted by rank within
        // itself.
        List<net_pb.PBItem> SellItemForver = GetShopList(false);
        SellItemForver.AddRange(GetShopList(true));
        //促销
        ExlRow goodRow = Game.StoreMgr.GetPromotionLine(ShopGroupId);
        if (goodRow != null)
        {
            // The promotion widget sits two levels above AirsParent at an offset of -294, and the
            // list panel's top anchor moves to -420 to make room for it.
            if (PromotionAir == null) { PromotionAir = StoreAir.AddStoreAir(AirsParent.transform.parent.parent.gameObject, -294); }
            else { PromotionAir.gameObject.SetActive(true); }
            PromotionAir.InitStoreAir(goodRow);
            AirsPanel.topAnchor.absolute = -420;
        }
        else
        {
            if (PromotionAir != null)
            {
                PromotionAir.gameObject.SetActive(false);
                AirsPanel.topAnchor.absolute = -210;
            }
        }

        // Pooled chip rows are reused by position, and a new row is added only when the list is
        // longer than the pool.
        for (int i = 0; i < SellItemForver.Count; i++)
        {
            ExlRow exlData = ExlDataMgr.AirPlaneMake.GetRowById(SellItemForver[i].item_id);
            if (i < shopChipList.Count)
            {
                if (!shopChipList[i].gameObject.activeSelf)
                {
                    shopChipList[i].gameObject.SetActive(true);
                }
                shopChipList[i].InitAirChipItemBig(SellItemForver[i], exlData, SellItemForver[i].item_id);
            }
            else
            {
                GameObject airObj = NGUITools.AddChild(AirsParent, ShopChipPrefab);
                AirChipItemBigList air = airObj.GetComponent<AirChipItemBigList>();
                air.InitAirChipItemBig(SellItemForver[i], exlData, SellItemForver[i].item_id);
                shopChipList.Add(air);
            }
        }
        for (int i = SellItemForver.Count; i < shopChipList.Count; i++)
        {
            if (shopChipList[i].gameObject.activeSelf)
            {
                shopChipList[i].gameObject.SetActive(false);
            }
        }

        //刷新初始位置panel
        AirsParent.GetComponent<UIGrid>().Reposition();
        UIScrollView view = AirsParent.transform.parent.GetComponent<UIScrollView>();
        if (view != null)
        {
            view.RepositionLate();
        }
    }

    /// <summary>
    /// Builds purchasable plane chips from AirPlaneMake. A tag of 0 accepts every ChipType; any
    /// other tag must equal the row's ChipType.
    /// </summary>
    private List<net_pb.PBItem> GetShopList(bool isForever, int tag = 0)
    {
        List<net_pb.PBItem> AirTemp = new List<net_pb.PBItem>();
        for (int i = 0; i < ExlDataMgr.AirPlaneMake.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.AirPlaneMake.GetRowByIndex(i);
            if (row != null)
            {
                int type = (int)row.GetRowField(ExlField_AirPlaneMake.ChipType);

                int itemid = (int)row.GetRowField(ExlField_AirPlaneMake.ChipID);
                net_pb.PBItem item = new net_pb.PBItem();
                item.item_id = itemid;
                //筛选
                if (tag == 0 || tag == (int)row.GetRowField(ExlField_AirPlaneMake.ChipType))
                {
                    ExlRow row1 = ExlDataMgr.Item.GetRowById(item.item_id);
                    bool temp = false;
                    // A SellTime of "-1" marks a permanent item, which is kept only when isForever
                    // is true. Otherwise the item is kept only when isForever is false and its end
                    // date, converted to seconds, is still later than the current time.
                    if ((int)row1.GetRowField(ExlField_Item.IFSell) == 1)
                    {
                        if (row1.GetRowField(ExlField_Item.SellTime).ToString() == "-1")
                        {
                            if (isForever)
                            {
                                temp = true;
                            }
                        }
                        else
                        {
                            double limitDateSeconds = double.Parse(PayAcvitityList.endDateSeconds(row1.GetRowField(ExlField_Item.SellTime).ToString()));
                            double nowSeconds = double.Parse(PayAcvitityList.xDateSeconds());
                            if (limitDateSeconds - nowSeconds > 0 && !isForever)
                            {
                                temp = true;
                            }
                        }
                    }
                    // A chip is listed only when its SellLimite does not exceed the CV base level.
                    if (temp && (int)row1.GetRowField(ExlField_Item.SellLimite) <= Game.CityMgr.BuildLevel(BuildingType.CVBase))
                    {
                        AirTemp.Add(item);
                    }
                }
            }
        }
        AirTemp.Sort(SortShopTemp);

        return AirTemp;
    }

    /// <summary>
    /// Orders chips by ascending rank from ExlField_Item.GetRankById; equal ranks compare as 0.
    /// </summary>
    private int SortShopTemp(net_pb.PBItem x, net_pb.PBItem y)
    {
        int ra = ExlField_Item.GetRankById(x.item_id);
        int rb = ExlField_Item.GetRankById(y.item_id);
        if (ra > rb)
        {
            return 1;
        }
        else if (ra < rb)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// The only item tab that leaves Game.ItemsMgr.TagIndex unchanged.
    /// </summary>
    private void ClickAirMaterialBtn()
    {
        ShopGroupId = 5;
        if (!ExlField_ShopGroup.IfUnlockByID(ShopGroupId))
        {
            UnOpen();
            return;
        }
        LastGroupId = ShopGroupId;


        SetVisable(BlackMarketObj, false);
        SetVisable(ItemsObj, true);
        SetVisable(AirCarrierObj, false);
        SetVisable(AirsObj, false);
        ChangeRadioBtn();
        ifTreasures = false;
        InitItemByReadExl();
    }

    /// <summary>
    /// Calls SetActive only on a state change, so a repeated call does not run the object's enable
    /// or disable handlers again; a null object is ignored.
    /// </summary>
    private void SetVisable(GameObject obj, bool Visable)
    {
        if (obj != null && obj.activeSelf != Visable)
        {
            obj.SetActive(Visable);
        }
    }

    /// <summary>
    /// (1)道具商店界面传递给道具界面‘特殊道具’类型
    /// </summary>
    private void ClickSpecialItemBtn()
    {
        ShopGroupId = 6;
        if (!ExlField_ShopGroup.IfUnlockByID(ShopGroupId))
        {
            UnOpen();
            return;
        }
        LastGroupId = ShopGroupId;


        SetVisable(BlackMarketObj, false);
        SetVisable(ItemsObj, true);
        SetVisable(AirCarrierObj, false);
        SetVisable(AirsObj, false);
        Game.ItemsMgr.TagIndex = 1;
        ifTreasures = false;
        ChangeRadioBtn();
        InitItemByReadExl();
    }

    /// <summary>
    /// (2)道具商店界面传递给道具界面‘资源道具’类型
    /// </summary>
    private void ClickResourItemBtn()
    {
        ShopGroupId = 7;
        if (!ExlField_ShopGroup.IfUnlockByID(ShopGroupId))
        {
            UnOpen();
            return;
        }
        LastGroupId = ShopGroupId;

        SetVisable(BlackMarketObj, false);
        SetVisable(ItemsObj, true);
        SetVisable(AirCarrierObj, false);
        SetVisable(AirsObj, false);
        Game.ItemsMgr.TagIndex = 2;
        ifTreasures = false;
        ChangeRadioBtn();
        InitItemByReadExl();

    }

    /// <summary>
    /// (3)道具商店界面传递给道具界面‘加速道具’类型
    /// </summary>
    private void ClickSpeedUpItemBtn()
    {
        ShopGroupId = 8;
        if (!ExlField_ShopGroup.IfUnlockByID(ShopGroupId))
        {
            UnOpen();
            return;
        }
        LastGroupId = ShopGroupId;

        SetVisable(BlackMarketObj, false);
        SetVisable(ItemsObj, true);
        SetVisable(AirCarrierObj, false);
        SetVisable(AirsObj, false);
        Game.ItemsMgr.TagIndex = 3;
        ifTreasures = false;
        ChangeRadioBtn();
        InitItemByReadExl();
    }

    /// <summary>
    /// (4)道具商店界面传递给道具界面‘战斗道具’类型
    /// </summary>
    private void ClickWarItemBtn()
    {
        ShopGroupId = 9;
        if (!ExlField_ShopGroup.IfUnlockByID(ShopGroupId))
        {
            UnOpen();
            return;
        }
        LastGroupId = ShopGroupId;

        SetVisable(BlackMarketObj, false);
        SetVisable(ItemsObj, true);
        SetVisable(AirCarrierObj, false);
        SetVisable(AirsObj, false);
        Game.ItemsMgr.TagIndex = 4;
        ifTreasures = false;
        ChangeRadioBtn();
        InitItemByReadExl();
    }

    /// <summary>
    /// (5)道具商店界面传递给道具界面‘宝箱类型’类型
    /// </summary>
    private void ClickTreasuresItemBtn()
    {
        ShopGroupId = 10;
        if (!ExlField_ShopGroup.IfUnlockByID(ShopGroupId))
        {
            UnOpen();
            return;
        }
        LastGroupId = ShopGroupId;


        SetVisable(BlackMarketObj, false);
        SetVisable(ItemsObj, true);
        SetVisable(AirCarrierObj, false);
        SetVisable(AirsObj, false);
        ifTreasures = true;
        Game.ItemsMgr.TagIndex = 5;
        ChangeRadioBtn();
        InitItemByReadExl();
    }

    /// <summary>
    /// Restores the radio button of the last accepted tab; LastGroupId is 1-based, so tab 4
    /// restores radioBtn[3].
    /// </summary>
    private void UnOpen()
    {
        radioBtn[LastGroupId - 1].Set(true);
        Singleton<MessageTotalMgr>.Instance.PushMessage(-13115); //此功能尚未开放
    }


    /// <summary>
    /// The radio button at ShopGroupId-1 gets style 0 and all the others style 1.
    /// </summary>
    private void ChangeRadioBtn()
    {
        for (int i = 0; i < radioBtn.Length; i++)
        {
            if (i == (ShopGroupId - 1))
            {
                Singleton<Game>.Instance.ChangResItemRadioButton(0, radioBtn[i].gameObject);
            }
            else
            {
                Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[i].gameObject);
            }
        }

    }


    //界面关闭时添加的脚本
    public void OnClickClose()
    {
        // Gathers owned items flagged is_new whose Item table ItemGroup lies between 1 and 5
        // inclusive.
        List<net_pb.PBItem> list = Game.ItemsMgr.ItemAllList.FindAll((net_pb.PBItem item) =>
        {
            ExlRow row = ExlDataMgr.Item.GetRowById(item.item_id);
            int type = (int)row.GetRowField(ExlField_Item.ItemGroup);
            return item.is_new && type >= 1 && type <= 5;
        });
    }

    /// <summary>
    /// 新手引导专用接口
    /// </summary>
    public void ItemGuidInterface(int itemId, int index)
    {
        GameObject practiceItemObj = NGUITools.AddChild(ItemParents, ItemListPrefab);
        practiceItemObj.name = "aItem000";
        ItemInfo GroupListOwn = practiceItemObj.GetComponent<ItemInfo>();
        GroupListOwn.FunctionSendMessage = base.gameObject;
        GroupListOwn.ItemUIObj = base.gameObject;
        GroupListOwn.FunctionName = "ClickBuyItem";
        GroupListOwn.InitItemList(itemId, 0, 0);
        GroupListOwn.Index = index;
        ItemDestroyTabel();
    }

    //黑市计时器
    void SetRefreshTime()
    {
        // Each call stops the running CountSeconds coroutine before starting a new one, so only
        // one writes the label.
        StopCoroutine("CountSeconds");
        StartCoroutine("CountSeconds");
    }

    /// <summary>
    /// Counts down from the server value using RealTime.deltaTime, so the timer ignores the time
    /// scale; once the value drops below zero it stops decreasing. Every second or so it also
    /// refreshes the resource labels. The loop ends only when the coroutine is stopped, e.g. by
    /// SetRefreshTime or by deactivating the object.
    /// </summary>
    IEnumerator CountSeconds()
    {
        float seconds = Game.StoreMgr.GetCountDown();
        float resCountdown = 1.0f;
        while (true)
        {
            if (seconds >= 0)
            {
                seconds -= RealTime.deltaTime;
            }
            //刷新倒数计时
            BlackMarketCountDownLabel.text = TempText + Green + DateTimeExtend.ToSmartTimeFormatString((int)seconds);
            if (resCountdown > 0) { resCountdown-=RealTime.deltaTime; }
            else { InitRes(); resCountdown = 1.0f; }
            yield return 0;
        }
    }

    /// <summary>
    /// GoldCost comes from the last setRefreshBtn call. An affordable refresh opens loading for 3
    /// seconds, and RefreshBlackItems closes it 2 seconds after the server's reply.
    /// </summary>
    void RefreshBlackMarket(GameObject obj)
    {
        if ( GoldCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
        }
        else
        {
            GameSendMsg.C2SRefreshBlackItems();
            LittleLoading.Open(3);
        }

    }

    /// <summary>
    /// Mapping matches InitRes: the electricity label shows ResourcesWood, oil shows ResourcesStone
    /// and uranium shows ResourcesSilver.
    /// </summary>
    public void ClickEle()
    {
        CreatResourcePanel(ItemBox.ResourcesWood);

    }

    public void ClickOil()
    {
        CreatResourcePanel(ItemBox.ResourcesStone);
    }

    public void ClickU()
    {
        CreatResourcePanel(ItemBox.ResourcesSilver);
    }

    private void CreatResourcePanel(ItemBox resourcesType)
    {
        // If the window cannot be opened nothing happens; otherwise it is assumed to be an
        // ItemCommon.
        ComponentBase com_base = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", 0, 0);
        if (com_base == null)
        {
            return;
        }
        ((ItemCommon)com_base).InitItemResources(resourcesType);
    }

    private void ShowRedLight()
    {
        // The tab index from GetRedPoint gets its point. Turning it off and on again makes its
        // enable handlers run again, and an index outside the array hides every point.
        int redPonit = Game.StoreMgr.GetRedPoint();
        for (int i = 0; i < RedPoint.Length; i++)
        {
            if (i == redPonit)
            {
                RedPoint[i].SetActive(false);
                RedPoint[i].SetActive(true);
            }
            else
            {
                RedPoint[i].SetActive(false);
            }
        }
        // Stars are hidden at once and shown 0.5 seconds later for the same index.
        HideStars();
        Invoke("ShowStars", 0.5f);
    }

    private void HideStars()
    {
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(false);
        }
    }

    /// <summary>
    /// Reads the red point index again, so a change during the 0.5 second delay is reflected in the
    /// stars.
    /// </summary>
    private void ShowStars()
    {
        int redPonit = Game.StoreMgr.GetRedPoint();
        for (int i = 0; i < Stars.Length; i++)
        {
            if (i == redPonit)
            {
                Stars[i].SetActive(true);
            }
            else
            {
                Stars[i].SetActive(false);
            }
        }
    }

    private void setRefreshBtn()
    {
        bool temp = true;
        // GetCost returns the gold price and reports through temp whether a refresh is allowed
        // now; when it is not, the button is disabled and the free label turns gray.
        GoldCost = Game.StoreMgr.GetCost(out temp);

        if (!temp)
        {            
            RefreshBlackMarketBtn.isEnabled = false;
            FreeBtnLabel.color = Color.gray;
        }
        else
        {
            RefreshBlackMarketBtn.isEnabled = true;
            FreeBtnLabel.color = Color.white;           
        }

        // A cost of 0 selects the free sprite and free label; any other cost selects the paid
        // sprite and shows the price formatted by GameCoinUtil.ToQianFenHaoString.
        if (GoldCost == 0)
        {
            RefreshBlackMarketBtn.normalSprite = "TY_anniu1_zi";
            RefreshBlackMarketBtn.hoverSprite = "TY_anniu1_zi";
            RefreshBlackMarketBtn.pressedSprite = "TY_anniu1_zi";
            RefreshBlackMarketBtn.disabledSprite = "TY_anniu1_zi";
            SetVisable(FreeBtnLabel.gameObject, true);
            SetVisable(GoldBtnLabel.gameObject, false);
        }
        else
        {
            RefreshBlackMarketBtn.normalSprite = "TY_anniu1_huang";
            RefreshBlackMarketBtn.hoverSprite = "TY_anniu1_huang";
            RefreshBlackMarketBtn.pressedSprite = "TY_anniu1_huang";
            RefreshBlackMarketBtn.disabledSprite = "TY_anniu1_huang";
            SetVisable(FreeBtnLabel.gameObject, false);
            SetVisable(GoldBtnLabel.gameObject, true);
            GoldBtnLabel.text = GameCoinUtil.ToQianFenHaoString(GoldCost);
        }
    }

    /// <summary>
    /// Target of Invoke calls by name, so renaming it breaks those delayed closes.
    /// </summary>
    void CloseLittleLoading()
    {
        LittleLoading.Close();
    }


    //引导系统依附于开始按键的办法所属 跳转到建造航母界面
    public void ClickToGuide()
    {
        Game.C2CGuide();
    }
}
