/*
 * Runs an NGUI item panel with five category tabs. It shows either the player's own items, read
 * from Game.ItemsMgr, or config-table items marked for sale, placed two per row in pooled
 * ItemInfoGroup rows. A tab handler hides the pool with SetItemInfo(false) and queues item ids in
 * TempItemList. AddChild then builds rows from Update, a batch at first and then one per frame,
 * and calls Reposition once the queue is empty. Server item-update and purchase events refresh
 * single entries or rebuild the current tab, and ItemState, ItemGroups and Game.ItemsMgr.TagIndex
 * together record which view and tab are showing.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;
/// <summary>
/// 背包
/// </summary>
public class ItemUI : ComponentBase
{
    public GameObject ItemParents;
    // 加载的预设
    private GameObject ItemListPrefab;

    // 道具界面页表
    public UILabel[] LabName;

    //道具描述文字
    public UILabel ItemDec;
    public UILabel StoreBtnLab;
    public UILabel MyItemsBtnLab;
    //道具分类选项按钮
    public UIRadioButton[] radioBtn;

    // 当前道具界面的状态（0-商店，1-我的道具）
    public int ItemState = 0;

    // 实例化
    public static ItemUI Instance;
    // 当前显示道具组
    private int ItemGroups = 1;
    private string Tempfunctionname = string.Empty;
    //动态加载个数
    private int AddFristNum = 10;

    /// <summary>
    /// Scroll view on ItemParents' parent, cached in OnEnable; Reposition resets it only when this
    /// is non-null.
    /// </summary>
    private UIScrollView sView;
    // 当前是否为宝箱道具页表
    private bool ifTreasures;
    /// <summary>
    /// When true, Reposition also snaps the scroll view back to its start; LoadItemRecource clears
    /// it so a rebuilt list keeps its scroll offset, and only the speed-up tab sets it again.
    /// </summary>
    private bool RepositonSV = true;
    /// <summary>
    /// Written by GetFreeItemInfo: false when it reused a pooled row, true when it instantiated a
    /// new one; AddChild keeps its batch loop running while rows are being reused.
    /// </summary>
    private bool IsCreat = true;
    /// <summary>
    /// Pool of row objects; rows are hidden and reused, and nothing here removes them from the
    /// list.
    /// </summary>
    private List<ItemInfoGroup> ItemGroupList = new List<ItemInfoGroup>();
    /// <summary>
    /// Item ids waiting to be built, consumed in order by AddChild with FrameNum as the cursor.
    /// </summary>
    private List<int> TempItemList = new List<int>();

    // ScrollView修剪用组件
    private UIPanel _SoftClipPanel;

    /// <summary>
    /// True only while ClickMyItemBtn runs right after leaving the store view, so the first tab
    /// shown skips the C2S_OPEN_ITEM_GROUP call that later tab switches send.
    /// </summary>
    private bool ifFirstShow = true;
    private ItemInfoGroup TempItemInfoGroup;
    private float LastPositionY;
    private float CurrentPositionY;
    private float Y;
    /// <summary>
    /// While true, Update keeps calling AddChild until TempItemList is drained.
    /// </summary>
    private bool AddByFrame;
    /// <summary>
    /// Index of the next TempItemList entry; its parity also decides when a new row gets
    /// positioned.
    /// </summary>
    private int FrameNum;

    private void Awake()
    {
        Instance = this;
        // The language subscription lasts for the object's lifetime and is removed in OnDestroy,
        // unlike the item events, which follow enable and disable.
        Singleton<Game>.Instance.ChangeLanguageEvt += RefreshLanguage;
    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt -= RefreshLanguage;
        Instance = null;
        // Leaving while the owned-items view is showing sends the same notice as OnClickClose and
        // tab switches.
        if (ItemState == 1)
        {
            if (Game.ItemsMgr != null)
            {
                Game.ItemsMgr.C2S_OPEN_ITEM_GROUP();
            }
        }

    }

    void Start()
    {
        InitItemGrop();
    }

    /// <summary>
    /// 道具界面初始化
    /// </summary>
    public void Init()
    {
        // Resetting to group 1 makes ClickMyItemBtn's switch open the special-items tab.
        ItemGroups = 1;
        ifTreasures = false;
        AddByFrame = false;
        // 加载道具列表的预设
        if (ItemListPrefab == null)
        {
            ItemListPrefab = GameAssetCache.LoadPrefab("Prefabs/Items/ItemTwoList") as GameObject;
        }
        // 初始化选项卡状态
        radioBtn[0].Set(true);
        radioBtn[1].Set(false);
        radioBtn[2].Set(false);
        radioBtn[3].Set(false);
        radioBtn[4].Set(false);
        ClickMyItemBtn();
		// Runs after the tab handler has queued rows, so the scroll view lays out the first batch.
		ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
    }
    //语言改变事件
    private void RefreshLanguage()
    {
        InitItemGrop();
    }


    void Update()
    {
        AddChild();
    }

    /// <summary>
    /// 分帧生成道具列表
    /// </summary>
    private void AddChild()
    {
        if (AddByFrame)
        {
            // Builds synchronously until ten entries are done, and keeps going past ten while
            // pooled rows are reused; e.g. with 25 new items, entries 0 to 9 are built here, entry
            // 10 below, then one per frame.
            while (FrameNum < AddFristNum || !IsCreat)
            {
                if (FrameNum < TempItemList.Count)
                {
                    CreatMyItemList(TempItemList[FrameNum]);
                    FrameNum++;
                }
                // An empty queue ends here at once: FrameNum 0 equals Count 0, so the build stops
                // and the table is laid out with no rows.
                if (FrameNum == TempItemList.Count)
                {
                    AddByFrame = false;
                    Reposition();
                    return;
                }
            }

            // After the batch, each Update call builds one more entry until the queue is drained.
            if (FrameNum >= AddFristNum)
            {
                if (FrameNum < TempItemList.Count)
                {
                    CreatMyItemList(TempItemList[FrameNum]);
                }
                FrameNum++;
                if (FrameNum == TempItemList.Count)
                {
                    AddByFrame = false;
                    Reposition();
                }
            }
        }
    }

    /// <summary>
    /// 动态加入道具列表
    /// </summary>
    private void InitAddByFrame(List<PBItem> ItemList)
    {
        // Only the id of each PBItem is kept; CreatMyItemList looks everything else up by id.
        AddByFrame = true;
        if (TempItemList.Count != 0)
        {
            TempItemList.Clear();
        }
        for (int i = 0; i < ItemList.Count; i++)
        {
            TempItemList.Add(ItemList[i].item_id);
        }
        FrameNum = 0;
        // Called directly so the first batch appears in this frame, not the next Update.
        AddChild();
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.ItemBuySuccess += ItemBuySuccess;
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        // The scroll view and clip panel are looked up here because Init needs sView before the
        // first build.
        if (ItemParents != null)
        {
            sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        }
        if (sView != null && _SoftClipPanel == null)
        {
            _SoftClipPanel = sView.GetComponent<UIPanel>();
        }
        // Every enable rebuilds the panel from the first tab.
        Init();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.ItemBuySuccess -= ItemBuySuccess;
    }

    // 在背包显示道具的领取成功动画
    private void ItemBuySuccess(int successID)
    {
        // Plays the effect only when the purchased id matches the entry the manager last marked as
        // updated.
        if (Game.ItemsMgr.UpdataItem != null && Game.ItemsMgr.UpdataItem.ItemID == successID)
        {
            Singleton<GetResAndGoosMgr>.Instance.ShowItemEffect(Game.ItemsMgr.UpdataItem.ItemParent.transform, Game.ItemsMgr.UpdataItem.ItemPos.transform, Game.ItemsMgr.UpdataItem.ItemID, 1);
        }
    }

    // 重置状态
    private void Reposition()
    {
        // The UITable lays out the active rows; the scroll offset is reset only when RepositonSV
        // allows it.
        ItemParents.GetComponent<UITable>().Reposition();
        if (sView != null && RepositonSV)
        {
            sView.ResetPosition();
        }
    }

    /// <summary>
    /// 收到道具更新的处理
    /// </summary>
    /// <param name="itemId"></param>
    private void ItemS2CUpdate(int itemId)
    {
        // The marked entry gets the effect if it is not a treasure chest; a chest instead triggers
        // a reload of the owned list.
        if (Game.ItemsMgr.UpdataItem != null && Game.ItemsMgr.UpdataItem.ItemID == itemId)
        {
            if (!Game.ItemsMgr.UpdataItem.TreasureChests)
            {
                if (Game.ItemsMgr.UpdataItem == null || Game.ItemsMgr.UpdataItem.ItemParent == null || Game.ItemsMgr.UpdataItem.ItemPos == null)
                {
                    return;
                }
                Singleton<GetResAndGoosMgr>.Instance.ShowItemEffect(Game.ItemsMgr.UpdataItem.ItemParent.transform, Game.ItemsMgr.UpdataItem.ItemPos.transform, Game.ItemsMgr.UpdataItem.ItemID, 1, gameObject);
            }
            else
            {
                UpdateItemList();
            }
        }
        // 如果当前是我的道具状态
        if (ItemState == 1)
        {
            // Skips the reload when the marked entry matches, because the branch above already
            // handled it.
            if (Game.ItemsMgr.UpdataItem == null || Game.ItemsMgr.UpdataItem.ItemID != itemId)
            {
                changeItem(itemId);
                LoadItemRecource();
            }
        }
        else
        {
            // In the store view, only the slot showing this id is refreshed; each row holds two
            // slots.
            foreach (var item in ItemGroupList)
            {
                if (item != null)
                {
                    if (item.Iteminfo[0] != null && item.Iteminfo[0].ItemId == itemId)
                    {
                        item.Iteminfo[0].InitItemList(itemId, ItemState, 1);
                    }
                    else if (item.Iteminfo[1] != null && item.Iteminfo[1].ItemId == itemId)
                    {
                        item.Iteminfo[1].InitItemList(itemId, ItemState, 1);
                    }
                }
            }
        }
    }

    // 重新加载更新的道具
    private void UpdateItemList()
    {
        // Only the owned-items view is rebuilt, using the id the manager marked.
        if (ItemState == 1) //如果是我的道具界面
        {
            // 加载、更新道具
            changeItem(Game.ItemsMgr.UpdataItem.ItemID);
            LoadItemRecource();
        }
    }

    // 加载动态道具列表
    private void LoadItemRecource()
    {
        SetItemInfo(false);
        // Cleared so the rebuilt list keeps the user's scroll position.
        RepositonSV = false;
        List<PBItem> itemList = new List<PBItem>();
        if (itemList.Count != 0)
        {
            itemList = null;
        }
        itemList.Clear();
        // TagIndex 1 to 5 picks a category list; any other value leaves the list empty, and
        // InitAddByFrame then clears the table.
        if (Game.ItemsMgr.TagIndex == 1)
            itemList = Game.ItemsMgr.SpecialItem;
        if (Game.ItemsMgr.TagIndex == 2)
            itemList = Game.ItemsMgr.ResourcesItem;
        if (Game.ItemsMgr.TagIndex == 3)
            itemList = Game.ItemsMgr.SpeedUpItem;
        if (Game.ItemsMgr.TagIndex == 4)
            itemList = Game.ItemsMgr.WarItem;
        if (Game.ItemsMgr.TagIndex == 5)
            itemList = Game.ItemsMgr.TreasuresItem;
        InitAddByFrame(itemList);
    }

    // 成功收到道具功能更改成道具资源结点的返回信息
    private void changeItem(int id)
    {
        // 如果道具组列表需要加载宝箱道具
        if (ItemState == 1 && ifTreasures)
        {
            // Only ids from 124 to 144 inclusive reload the treasure list.
            if (id >= 124 && id <= 144)
            {
                SetItemInfo(false);
                InitAddByFrame(Game.ItemsMgr.TreasuresItem);
            }
        }
    }

    //头部组ID的道具页表初始化
    private void InitItemGrop()
    {
        // 配置表格中的道具页表内容
        for (int i = 0; i <= ExlDataMgr.ItemGroup.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.ItemGroup.GetRowByIndex(i);
            if (row != null)
            {
                // Rows at index 5 and above are ignored, so only LabName[0] to LabName[4] are
                // written; null rows are skipped without filling their label.
                if (i >= 5)
                    break;
                LabName[i].text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_ItemGroup.GroupName).ToString());
            }
        }
    }


    // 道具加速点击使用道具按钮的事件监听
    void ClickUseItem(int itemId)
    {
        // The loading indicator is closed here only in the location branch; otherwise it stays
        // open after the request is sent.
        LittleLoading.Open(10);
        int ClickUseNum = 1;
        // Items of this kind are used all at once, taking the full owned count rather than one.
        if (ExlField_Item.GetItemTypeState(itemId))
            ClickUseNum = Game.ItemsMgr.ItemOwnCount(itemId);
        // When the role's position passes this check, item types 25, 26 and 29 are refused with an
        // error text and no request is sent.
        if (World.Instance.IsMyWorldLandInSenLin(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y))
        {
            LittleLoading.Close();
            if (ExlField_Item.GetItemType(itemId) == 25 || ExlField_Item.GetItemType(itemId) == 26 || ExlField_Item.GetItemType(itemId) == 29)
            {
                string errorMsg = ExlDataMgr.GetText(1720);
                Game.S2CErrorBox(errorMsg);
                return;
            }
        }
        GameSendMsg.C2SItemUSe(itemId, ClickUseNum);
    }

    /// <summary>
    /// 点击购买道具按钮
    /// </summary>
    /// <param name="itemId"></param>
    void ClickBuyItem(int itemId)
    {
        // Buys one unit per click; the reply arrives through the ItemBuySuccess and ItemUpdate
        // events.
        LittleLoading.Open(10);
        GameSendMsg.C2SItemBuy(itemId, 1);
    }

    /// <summary>
    /// 按组ID加载配置表中可出售的道具
    /// </summary>
    /// <param name="groupId"></param>
    private void InitItem(int groupId)
    {
        // Store view: the queue is filled from the config table rather than from the player's
        // items.
        ItemGroups = groupId;
        SetItemInfo(false);

        if (TempItemList.Count != 0)
        {
            TempItemList.Clear();
        }
        // Rows are scanned from 0 up to the row count inclusive; null rows are skipped, and only
        // rows whose group matches and whose IFSell field is 1 are queued.
        for (int ItemNum = 0; ItemNum <= ExlDataMgr.Item.GetRowCount(); ItemNum++)
        {
            ExlRow row = ExlDataMgr.Item.GetRowByIndex(ItemNum);
            int itemGroup;
            if (row != null)
            {
                int itemId = (int)row.GetRowField(ExlField_Item.ItemID);
                itemGroup = (int)row.GetRowField(ExlField_Item.ItemGroup);
                int iFSell = (int)row.GetRowField(ExlField_Item.IFSell);
                if (itemGroup == groupId && iFSell == 1)
                {
                    TempItemList.Add(itemId);
                }
            }
        }
        AddByFrame = true;
        FrameNum = 0;
        AddChild();
    }

    private ItemInfoGroup GetFreeItemInfo()
    {
        // Starts false and becomes true only when a new row has to be instantiated.
        IsCreat = false;
        foreach (var item in ItemGroupList)
        {
            // A hidden row is reused first; an active row with an empty slot is reused to fill its
            // second item.
            if (item != null && !item.gameObject.activeSelf)
            {
                return item;
            }
            if (item.ItemId[0] == 0 || item.ItemId[1] == 0)
            {
                return item;
            }
        }
        // With no free row, a new prefab instance is added under ItemParents and kept in the pool.
        GameObject itemInfoGroup = NGUITools.AddChild(ItemParents, ItemListPrefab);
        ItemInfoGroup itemgroup = itemInfoGroup.GetComponent<ItemInfoGroup>();
        ItemGroupList.Add(itemgroup);
        IsCreat = true;
        return itemgroup;
    }

    /// <summary>
    /// Passing false hides every active row and zeroes both slot ids and hides both slots, so
    /// GetFreeItemInfo treats it as empty; passing true only shows hidden rows.
    /// </summary>
    private void SetItemInfo(bool active)
    {
        foreach (var item in ItemGroupList)
        {
            if (item != null)
            {
                if (item.gameObject.activeSelf != active)
                {
                    if (!active)
                    {
                        item.ItemId[0] = 0;
                        item.ItemId[1] = 0;
                        if (item.Iteminfo[0].gameObject.activeSelf)
                        {
                            item.Iteminfo[0].gameObject.SetActive(false);
                        }
                        if (item.Iteminfo[1].gameObject.activeSelf)
                        {
                            item.Iteminfo[1].gameObject.SetActive(false);
                        }
                    }
                    item.gameObject.SetActive(active);
                }
            }
        }
    }

    /// <summary>
    /// 创建道具列表
    /// </summary>
    /// <param name="itemId"></param>
    private void CreatMyItemList(int itemId)
    {
        // Ids of 0 or less are skipped, but AddChild still advances FrameNum, so they still count
        // toward row parity.
        if (itemId <= 0) return;
        TempItemInfoGroup = GetFreeItemInfo();
        if (!TempItemInfoGroup.gameObject.activeSelf)
        {
            TempItemInfoGroup.gameObject.SetActive(true);
        }
        // Only even entries start a new row: FrameNum 4 gives y = -(4/2)*145 - 77 = -367, and
        // entry 5 fills the same row's second slot.
        if (FrameNum % 2 == 0)
        {
            TempItemInfoGroup.gameObject.transform.localPosition = new Vector3(0, - (FrameNum / 2) * 145 - 77, 0);
        }

        int _Rank = ExlField_Item.GetItemRank(itemId);
        // Zero-padding keeps text order equal to number order, e.g. rank 7 gives "Item007", which
        // sorts before "Item012".
        TempItemInfoGroup.gameObject.name = "Item" + string.Format("{0:d3}", _Rank);
        TempItemInfoGroup.InitItemInfo(itemId, ItemState, 1);
    }


    /// <summary>
    /// 道具页表radiobutton的触发事件
    /// index不为0时取消所有页表button的选中状态
    /// </summary>
    /// <param name="index"></param>
    public void RaidBtnSetFalse(int index)
    {
        // Index 0 leaves the buttons unchanged; any other index deselects all of them.
        if (index != 0)
        {
            for (int i = 0; i < radioBtn.Length; i++)
            {
                radioBtn[i].Set(false);
            }
        }
    }

    // 点击道具商店的商店按钮
    public void ClickStoreBtn()
    {
        int ResBuildingLevel = 0;
        if (Game.CityMgr.GetBuildingInfoById(1) != null)
            ResBuildingLevel = Game.CityMgr.GetBuildingInfoById(1).level;
        int LimitedStoresUnlockingLevel = int.Parse(ExlField_GameConfig.GetArg3(141));
        if (ResBuildingLevel < LimitedStoresUnlockingLevel)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-20012, false, 17, 1, LimitedStoresUnlockingLevel);
            return;
        }
        // A missing key 126 falls through to opening the store; only a stored 0 sends the unlock
        // request and closes the panels.
        if (Singleton<Game>.Instance.RoleData.ContainsKey(126) && Singleton<Game>.Instance.RoleData[126] == 0)
        {
            GameSendMsg.C2SUnlockStroeBuild();
            WorldUIMain.Instance.CloseAllUIPanel();
        }
        else
        {
            ComponentBase _ComponentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Store/StoreUI", 0);
            StoreUI StoreItem = ((StoreUI)(_ComponentBase));
            StoreItem.Init();
        }
    }



    // radionButton我的道具页表按钮事件
    private void ClickMyItemBtn()
    {
		// Set only when coming from the store view, so the first tab call skips the group notice.
		if (ItemState == 0)
		{
			ifFirstShow = true;
		}
        ItemState = 1;

        // Reset before the switch, and each handler then sets its own tag.
        Game.ItemsMgr.TagIndex = 1;
        switch (ItemGroups)
        {
            case 1:
                ClickSpecialItemBtn();
                break;
            case 2:
                ClickResourItemBtn();
                break;
            case 3:
                ClickSpeedUpItemBtn();
                break;
            case 4:
                ClickWarItemBtn();
                break;
            case 5:
                ClickTreasuresItemBtn();
                break;
            default:
                break;
        }
        // From here on, tab clicks send C2S_OPEN_ITEM_GROUP.
        ifFirstShow = false;

        RefrushLabRedDot();
        Reposition();
        Game.C2CGuide();
    }

    // radionButton特殊道具页表按钮事件
    private void ClickSpecialItemBtn()
    {
        // Each tab handler notifies the manager on leaving the previous owned-items tab, then
        // marks its own button with 0 and the other four with 1.
        if (ItemState == 1 && ifFirstShow == false)
        {
            Game.ItemsMgr.C2S_OPEN_ITEM_GROUP();
        }

        Game.ItemsMgr.TagIndex = 1;
        ifTreasures = false;
        // 设置页表状态
        Singleton<Game>.Instance.ChangResItemRadioButton(0, radioBtn[0].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[1].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[2].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[3].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[4].gameObject);
        ItemGroups = 1;
        // The store branch rebuilds from the config table; the owned branch hides the pool and
        // queues the manager's list.
        if (ItemState == 0)
        {
            // 商店初始化
            InitItem(1);
        }
        else
        {
            // 我的道具初始化
            SetItemInfo(false);
            InitAddByFrame(Game.ItemsMgr.SpecialItem);
        }
    }

    // radionButton资源道具页表按钮事件
    private void ClickResourItemBtn()
    {
        if (ItemState == 1 && ifFirstShow == false)
        {
            Game.ItemsMgr.C2S_OPEN_ITEM_GROUP();
        }

        Game.ItemsMgr.TagIndex = 2;
        ifTreasures = false;
        // 设置页表状态
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[0].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(0, radioBtn[1].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[2].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[3].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[4].gameObject);
        ItemGroups = 2;
        if (ItemState == 0)
        {
            // 商店初始化
            InitItem(2);
        }
        else
        {
            // 我的道具初始化
            SetItemInfo(false);
            InitAddByFrame(Game.ItemsMgr.ResourcesItem);
        }
    }


    // radionButton加速道具页表按钮事件
    private void ClickSpeedUpItemBtn()
    {
        if (ItemState == 1 && ifFirstShow == false)
        {
            Game.ItemsMgr.C2S_OPEN_ITEM_GROUP();
        }
        Game.ItemsMgr.TagIndex = 3;
        ifTreasures = false;
        // 设置页表状态
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[0].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[1].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(0, radioBtn[2].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[3].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[4].gameObject);
        ItemGroups = 3;
        if (ItemState == 0)
        {
            // 商店初始化
            InitItem(3);
        }
        else
        {
            // 我的道具初始化
            SetItemInfo(false);
            // Only this tab turns scroll reset back on, so its list starts at the top.
            RepositonSV = true;
            InitAddByFrame(Game.ItemsMgr.SpeedUpItem);
        }
    }

    // radionButton战争道具页表按钮事件
    private void ClickWarItemBtn()
    {
        if (ItemState == 1 && ifFirstShow == false)
        {
            Game.ItemsMgr.C2S_OPEN_ITEM_GROUP();
        }
        Game.ItemsMgr.TagIndex = 4;
        ifTreasures = false;
        // 设置页表状态
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[0].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[1].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[2].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(0, radioBtn[3].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[4].gameObject);
        ItemGroups = 4;
        if (ItemState == 0)
        {
            // 商店初始化
            InitItem(4);
        }
        else
        {
            // 我的道具初始化
            SetItemInfo(false);
            InitAddByFrame(Game.ItemsMgr.WarItem);
        }
    }

    // radionButton宝箱道具页表按钮事件
    private void ClickTreasuresItemBtn()
    {
        if (ItemState == 1 && ifFirstShow == false)
        {
            Game.ItemsMgr.C2S_OPEN_ITEM_GROUP();
        }
        // Marks the treasure tab so changeItem reacts to updates while it is open.
        ifTreasures = true;
        Game.ItemsMgr.TagIndex = 5;
        // 设置页表状态
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[0].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[1].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[2].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, radioBtn[3].gameObject);
        Singleton<Game>.Instance.ChangResItemRadioButton(0, radioBtn[4].gameObject);
        ItemGroups = 5;
        if (ItemState == 0)
        {
            // 商店初始化
            InitItem(5);
        }
        else
        {
            // 我的道具初始化
            SetItemInfo(false);
            InitAddByFrame(Game.ItemsMgr.TreasuresItem);
        }

        Game.C2CGuide();
    }

    // 关闭道具界面的事件
    public void OnClickClose()
    {
        // Closing from the owned-items view sends the same notice as leaving a tab.
        if (ItemState == 1)
        {
            Game.ItemsMgr.C2S_OPEN_ITEM_GROUP();
        }
    }

    /// <summary>
    /// 刷新页表上红点
    /// </summary>
    public void RefrushLabRedDot()
    {
        for (int i = 0; i < LabName.Length; i++)
        {
            // Each label's parent may carry an ItemNewController; labels without one are skipped.
            ItemNewController itemNew = LabName[i].transform.parent.gameObject.GetComponent<ItemNewController>();
            if (itemNew != null)
            {
                itemNew.CheckNewItem(-1);
            }
        }
    }
}
