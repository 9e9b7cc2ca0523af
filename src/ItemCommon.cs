/*
 * Drives an NGUI item panel that lists the items of one configured item box and lets the player
 * buy or use them. Callers enable the panel and then call InitItemCommon, InitItemResources
 * (stone, wood and silver tabs) or InitBaseLevelUI (carrier experience). Rows are built in one of
 * two ways. The acceleration box fills recycled UIWrapContent children through UpdateItem. Every
 * other box fills pooled ItemInfo rows under ItemParents through the AddChild coroutine. Each row
 * calls back ClickBuyItem or ClickUseItem, which send buy or use requests and open the loading
 * indicator; server events then refresh the rows and close it. When ResouseDifference is positive,
 * owned items are collected in ResouseNotes, trimmed by Calculation and sent as one batch-use
 * request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemCommon : ComponentBase {
    /// <summary>
    /// Moved back under LabPosition1 and re-centred on disable; InitCommonActionUI hides it for the
    /// speed box, during cross-server play or while a league join state is set.
    /// </summary>
    public UILabel LabelTitleMiaoShu;                 
    public GameObject LabPosition1;
    public GameObject LabPosition2;
    public UISprite Middle;
    /// <summary>
    /// Shown only for the AddPlanetMarchFight box; hidden for every other box and again in
    /// OnDisable.
    /// </summary>
    public GameObject QueuetimeObj;                 
    /// <summary>
    /// Parent of the pooled ItemInfo rows and of the one-click row. Its own parent holds the
    /// UIScrollView that gets repositioned and the UIPanel that SetTop anchors.
    /// </summary>
    public GameObject ItemParents;                   
    /// <summary>
    /// Holds the UIWrapContent that is used only for the AccelerationItem box, where rows are
    /// recycled as they scroll instead of being pooled.
    /// </summary>
    public GameObject ItemWrapContentHelper;
    public GameObject ItemTypeBtnPanel;                
    public UILabel MyStoreNum;
    public UILabel MyWoodNum;
    public UILabel MySilverNum;
    /// <summary>
    /// RadionBtn, NumBg and ResSpr are parallel arrays indexed 0 stone, 1 wood, 2 silver;
    /// InitItemRes and the tab handlers read entries 0 to 2 of each.
    /// </summary>
    public UIRadioButton[] RadionBtn;
    public UISprite[] NumBg;
    public UISprite[] ResSpr;
    public GameObject None;                      
    public UILabel Title;
    public UISprite BgSpr;
    public static int GoldCost = 0;
    private List<ItemInfo> itemList = new List<ItemInfo>();     
    /// <summary>
    /// ItemResourceCommonPanel only between InitItemResources and the next InitItemCommon; OnEnable
    /// and InitItemCommon both set it back to ItemCommonPanel.
    /// </summary>
    private ItemCommonType Type = ItemCommonType.ItemCommonPanel;
    public ItemBox myResourcesType = ItemBox.ResourcesStone;
    /// <summary>
    /// Background height used on enable and for the speed box; resource mode and the march box
    /// switch it to 625.
    /// </summary>
    public int BaseLevelBgSprHeight = 661;
    /// <summary>
    /// Owned items (id and owned count) that the one-click batch use may spend. Entries are added
    /// only while ResouseDifference is positive, sorted at the end of AddChild, trimmed by
    /// Calculation and sent by C2SResItemBatchUse.
    /// </summary>
    private List<ResouseNote> ResouseNotes = new List<ResouseNote>(); 
    public List<ItemInfo> curItemInfo = new List<ItemInfo>();       
    /// <summary>
    /// Pool of every ItemInfo row created under ItemParents. Inactive rows are reused before new
    /// ones are made, so after SetAllFalse the n-th created row is totalItem[n], in display order.
    /// </summary>
    private List<ItemInfo> totalItem = new List<ItemInfo>();      
    public UILabel ElectricUpdateLab;                 
    public UISprite ElectricUpdateStateSpr;            
    public UILabel UraniumUpdateLab;                  
    public UISprite UraniumUpdateStateSpr;          
    public UILabel OilUpdateLab;                      
    public UISprite OilUpdateStateSpr;                 
    public GameObject BaseLevelGetItemUI;               
    public UILabel BaseLevelLabel;                     
    public UILabel BaseExpLabel;                  
    public UISlider BaseExpSlider;                 
    /// <summary>
    /// Gates the countdown in Update; set by resource mode and by any resource update while the
    /// panel is active.
    /// </summary>
    private bool bol = false;
    private UIScrollView sView;
    /// <summary>
    /// Created by InitBaseLevelUI. Code that reads its level (carrier buy-and-use, accelerator
    /// checks) needs InitBaseLevelUI to have run first.
    /// </summary>
    private CVBaseItem _CurrCVBase;                      
    private UIPanel ItemP;
    private UIPanel ItemW;
    /// <summary>
    /// Box id from the last InitItemCommon, 0 after enable; ClickBuyItem2 picks its buy path from
    /// it.
    /// </summary>
    private int ThisItemBox = 0;
    private bool hasInit = false;
    /// <summary>
    /// Carrier produce id, or -1 for none. It selects experience use versus plain use in UseItem
    /// and the buy-and-use target in ClickBuyItem2.
    /// </summary>
    private int ProduceId = -1;
    public UILabel limitNum;
    public UILabel ruleNum;
    public UILabel limitName;
    public UILabel ruleName;
    public GameObject ResInfoPanel;
    /// <summary>
    /// Chooses which close call CloseUIWindow makes; OnEnable clears it, so isTwoLayerWindow has to
    /// be called after each enable.
    /// </summary>
    private bool IsTwoLaberWindow = false;
    /// <summary>
    /// Current resource tab: 1 stone, 2 wood, anything else silver in UpdateUpGift. It is also
    /// passed to the one-click row and the one-key window.
    /// </summary>
    private int index = 1;
    public UpGiftUI upGift;
    public GameObject UpGiftBg;
    public GameObject ResouseToggle;
    private UIWrapContent wrapContent;
    private UIWrapContentHelper WrapContentHelper;
    /// <summary>
    /// Set by ClickBuyItem just before ClickBuyItem2 reads it.
    /// </summary>
    private int ThisItemId;
    private float currTime;
    private GameObject ItemPrefab;
    /// <summary>
    /// Count held between the max-level confirm box in CVExpItemUseMaxLevelTishi and its confirm
    /// callback ClickCVLevelItemProcess.
    /// </summary>
    private int useItemCount;
    /// <summary>
    /// Callback form given to InitItemCommon. When one is set, UseItem calls it with ObjFunction
    /// and the item id instead of sending a use request.
    /// </summary>
    public delegate void ItemUseFunction(object msg, int itemId);
    // ItemBox ids of the VIP point and VIP activation boxes (VIPUI), the ones VIPDetailItem and VIPQuests open
    public static class ItemArryType
    {
        public const int GetPoint = 1;
        public const int Active = 2;
    }
    /// <summary>
    /// Multicast; InitFunction adds to it and DisFunction removes Oldfunction on disable.
    /// </summary>
    private ItemUseFunction ItemFunctionEvt;                    
    private ItemUseFunction Oldfunction;                        
    /// <summary>
    /// The msgObj of InitItemCommon. For the march box and for item ids 95 and 96 it is cast to an
    /// int march id, so it must then be a boxed int.
    /// </summary>
    private object ObjFunction;
    /// <summary>
    /// Ids split from the box row's comma list (or the sweep id list); AddChild and the
    /// wrap-content render callback index into it.
    /// </summary>
    private string[] values;
    /// <summary>
    /// A positive value shows the resource toggle, reserves row slot 0 for the one-click row and
    /// turns on note collection in AddResouseNotes.
    /// </summary>
    public long ResouseDifference = 0;                        
    /// <summary>
    /// Two-step flag: ClearOneClickUse clears the notes only on the call after the one that set
    /// this flag.
    /// </summary>
    private bool ISClearResouseDifference = false;          
    /// <summary>
    /// Made once, at y 215, the first row slot; that is why AddChild starts row indices at 1 when
    /// ResouseDifference is positive.
    /// </summary>
    private OneClickUseItemUI OneClickUse;                 
    private bool isHaveSweep = false;
    /// <summary>
    /// Builds the resource list only on the first call after enable in resource mode; later calls
    /// get it from InitItemResources, so each InitItemResources builds the list once. Then both
    /// scroll views are repositioned late.
    /// </summary>
    void InitStart()
    {
        if (!hasInit && Type == ItemCommonType.ItemResourceCommonPanel)
        {
            InitItemRes(myResourcesType);
        }
        UIScrollView temp = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
        temp.RepositionLate();
        UIScrollView temp2 = ItemWrapContentHelper.transform.parent.gameObject.GetComponent<UIScrollView>();
        temp2.RepositionLate();
        hasInit = true;
    }
    /// <summary>
    /// Shows the pooled list and hides the wrap-content list by default, then hooks the
    /// wrap-content render callback once for the component's lifetime.
    /// </summary>
    private void Awake()
    {
        if (ItemWrapContentHelper != null)
        {
            ItemWrapContentHelper.transform.parent.gameObject.SetActive(false);
        }
        ItemParents.transform.parent.gameObject.SetActive(true);
        if (wrapContent == null)
        {
            wrapContent = ItemWrapContentHelper.GetComponent<UIWrapContent>();
        }
        WrapContentHelper = UIWrapContentHelper.Create(wrapContent);
        if (WrapContentHelper != null)
        {
            WrapContentHelper.OnRenderEvent += UpdateItem;
        }
    }
    /// <summary>
    /// Resets the state of each opening to the generic mode with no carrier and no two-layer flag,
    /// so the Init* call must come after enabling. The resource handler is tied to enable and
    /// disable, unlike the handlers set in Start.
    /// </summary>
    private void OnEnable()
    {
        BgSpr.height = BaseLevelBgSprHeight;
        ProduceId = -1;
        Type = ItemCommonType.ItemCommonPanel;
        myResourcesType = ItemBox.ResourcesStone;
        bol = false;
        hasInit = false;
        IsTwoLaberWindow = false;
        ThisItemBox = 0;
        IsTwoLaberWindow = false;
        if (!UpGiftBg.activeSelf) UpGiftBg.SetActive(true);
        Singleton<Game>.Instance.OnResourceUpdate += UpdateUpGift;
    }
    /// <summary>
    /// Maps the current tab to a resource type and forces the gift UI to re-initialise even when no
    /// gift string is found; the event argument is not used.
    /// </summary>
    void UpdateUpGift(int type)
    {
        ResourceType restype = ResourceType.ENull;
        if (index == 1) restype = ResourceType.EStone;
        else if (index == 2) restype = ResourceType.EWood;
        else restype = ResourceType.ESilver;
        ShowResGift(restype, true);
    }
    /// <summary>
    /// Removes the callback given to the last InitItemCommon, so a later opening with another
    /// callback does not also trigger the old one.
    /// </summary>
    private void OnDisable()
    {
        QueuetimeObj.SetActive(false);
        ItemTypeBtnPanel.SetActive(false);
        LabelTitleMiaoShu.transform.parent = LabPosition1.transform;
        LabelTitleMiaoShu.transform.localPosition = Vector3.zero;
        DisFunction(Oldfunction);
        Singleton<Game>.Instance.OnResourceUpdate -= UpdateUpGift;
    }
    /// <summary>
    /// These handlers stay subscribed while the panel is hidden, until OnDestroy, so each of them
    /// returns early unless the panel is active.
    /// </summary>
    private void Start()
    {
        Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
        Singleton<Game>.Instance.VIPTime += LoadingOver;
        Singleton<Game>.Instance.VIPPoint += LoadingOver;
        Singleton<Game>.Instance.HeroExpUpdate += LoadingOver;
        Singleton<Game>.Instance.OnResourceUpdate += LoadingOver2;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent += UpdateCVBaseLevelInfo;
        Singleton<Game>.Instance.ItemBuySuccess += ItemBuySuccess;
    }
    private void OnDestroy()
    {
        Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
        Singleton<Game>.Instance.VIPTime -= LoadingOver;
        Singleton<Game>.Instance.VIPPoint -= LoadingOver;
        Singleton<Game>.Instance.HeroExpUpdate -= LoadingOver;
        Singleton<Game>.Instance.OnResourceUpdate -= LoadingOver2;
        Singleton<Game>.Instance.S2CCVInfoUpdateEvent -= UpdateCVBaseLevelInfo;
        Singleton<Game>.Instance.ItemBuySuccess -= ItemBuySuccess;
        if (WrapContentHelper != null)
        {
            WrapContentHelper.OnRenderEvent -= UpdateItem;
        }
    }
    /// <summary>
    /// Mathf.Abs turns the wrap-content index, which can be negative, into a position in values;
    /// for example -3 becomes 3.
    /// </summary>
    void UpdateItem(GameObject go, int realIndex)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        int temp = Mathf.Abs(realIndex);
        InitItemInfo(go, temp);
    }
    void InitItemInfo(GameObject go, int index)
    {
        // Children rendered past the end of values keep their old content.
        if (values.Length <= index)
        {
            return;
        }
        ItemInfo info = go.GetComponent<ItemInfo>();
        AddItem(info, index);
    }
    /// <summary>
    /// Wrap-content version of the AddChild fill. It compares each owned item's ItemID (not its
    /// type) with the entry. Owned, unsellable copies give style 1, and a sellable entry then
    /// re-inits the row as style 2, so the shop state wins when both match. An id of 7 names the
    /// object ItemList007.
    /// </summary>
    void AddItem(ItemInfo ItemInfoList, int index)
    {
        int itemId = int.Parse(values[index]);
        isHaveSweep = false;
        if (ExlField_Item.GetItemTypeState(itemId))
        {
            ItemInfoList.gameObject.name = "ItemList000";
        }
        else
        {
            ItemInfoList.gameObject.name = "ItemList" + string.Format("{0:d3}", itemId);
        }
        ItemInfoList.ItemUIObj = gameObject;
        ItemInfoList.FunctionSendMessage = this.gameObject;
        // Rows for items the player does not own call back the buy handler; owned ones call back
        // the use handler.
        if (Game.ItemsMgr.ItemOwnCount(itemId) == 0)
        {
            ItemInfoList.FunctionName = "ClickBuyItem";
        }
        else
        {
            ItemInfoList.FunctionName = "ClickUseItem";
        }
        foreach (var item in Game.ItemsMgr.ItemAllList)
        {
            var row = ExlDataMgr.Item.GetRowById(item.item_id);
            if (row == null)
            {                
                continue;
            }
            int itemType = (int)row.GetRowField(ExlField_Item.ItemID);
            if (itemType == itemId && (int)row.GetRowField(ExlField_Item.IFSell) == 0 && item.num > 0)
            {
                ItemInfoList.InitItemList(itemId, 1, 1);
                AddResouseNotes(itemType);
            }
        }
        var data = ExlDataMgr.Item.GetRowById(itemId);
        if (data != null && (int)data.GetRowField(ExlField_Item.IFSell) == 1)
        {
            ItemInfoList.InitItemList(itemId, 2);
            AddResouseNotes(itemId);
        }
    }
    /// <summary>
    /// Closes the panel after a successful purchase of an IncreaseTroopsQualityWithGoodsType item
    /// while the panel is shown; other purchases are ignored here.
    /// </summary>
    private void ItemBuySuccess(int successID)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (ExlField_Item.GetItemType(successID) != (int)ItemBox.IncreaseTroopsQualityWithGoodsType)
        {
            return;
        }
        CloseUIWindow();
    }
    /// <summary>
    /// Row callback for unowned items; the id is stored in ThisItemId because ClickBuyItem2 reads
    /// it from there.
    /// </summary>
    private void ClickBuyItem(int itemId)
    {
        ThisItemId = itemId;
        ClickBuyItem2(null);
    }
    /// <summary>
    /// Resource, speed and electric/uranium/oil boxes buy and use in one step. With a carrier set,
    /// buy-and-use targets it only while its level is below the max level; otherwise the item is
    /// only bought.
    /// </summary>
    private void ClickBuyItem2(object obj)
    {
        // The range test covers every ItemBox value from ResourcesStone to ResourcesSilver
        // inclusive, besides the three listed resource boxes and the speed box.
        if (ThisItemBox == (int)ItemBox.ResourcesElectric || ThisItemBox == (int)ItemBox.ResourcesUranium ||
            ThisItemBox == (int)ItemBox.ResourcesOil || ThisItemBox == (int)ItemBox.ResourcesSpeed || 
            (ThisItemBox <= (int)ItemBox.ResourcesSilver && ThisItemBox >= (int)ItemBox.ResourcesStone))
        {
            // The loading indicator stays open until LoadingOver or LoadingOver2 closes it on the
            // server's reply.
            LittleLoading.Open(10);
            if (ProduceId != -1)
            {
                if (_CurrCVBase.CurLevel < ExlField_CVLevel.GetMaxCVLevel())
                {
                    GameSendMsg.C2SItemBuyAndUse(ThisItemId, ProduceId);
                }
                else
                {
                    GameSendMsg.C2SItemBuy(ThisItemId, 1);
                }
            }
            else
            {
                // With no carrier set, the buy-and-use request carries 0 as its target.
                GameSendMsg.C2SItemBuyAndUse(ThisItemId, 0);
            }
        }
        else
        {
            if (ThisItemBox == (int)ItemBox.IntensifyResourceWithGoodsType ||
                ThisItemBox == (int)ItemBox.ProtectResourceWithGoodsType ||
                ThisItemBox == (int)ItemBox.IDynamicDamageAddedWithGoodsType ||
                ThisItemBox == (int)ItemBox.IDynamicHurtingReducedWithGoodsType ||
                ThisItemBox == (int)ItemBox.IncreaseTroopsQualityWithGoodsType)
            {
                // Quick-use items of these five boxes are bought and used in one request; other
                // items in them go through the quantity window like any other box.
                if (ExlField_Item.GetQuickUseById(ThisItemId))
                {
                    LittleLoading.Open(10);
                    GameSendMsg.C2SItemBuyAndUse(ThisItemId, 0);
                    return;
                }
            }
            ComponentBase temp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemBuyMoreUI", -500);
            ItemBuyMoreUI ItemMore = (ItemBuyMoreUI)temp;
            int count = Game.ItemsMgr.ItemOwnCount(ThisItemId);
            // The quantity window calls BuyItemOK with the count first and the id second.
            ItemMore.InitItemBuyMoreUI(0, ThisItemId, BuyItemOK);
        }
    }
    /// <summary>
    /// Both arguments are unboxed as int, so the quantity window must pass boxed ints.
    /// </summary>
    void BuyItemOK(object itemcount, object itemid)
    {
        LittleLoading.Open(10);
        int thisitemid = (int)itemid;
        int thisitemcount = (int)itemcount;
        GameSendMsg.C2SItemBuy(thisitemid, thisitemcount);
    }
    /// <summary>
    /// Closes the indicator on VIP time, VIP point and hero experience events, but only while the
    /// panel is shown.
    /// </summary>
    void LoadingOver()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        LittleLoading.Close();
        ShowTipMessage();
    }
    /// <summary>
    /// For resource updates it also starts the Update countdown and refreshes the resource labels.
    /// </summary>
    void LoadingOver2(int type)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        bol = true;
        LittleLoading.Close();
        ShowTipMessage();
        ResUpdate();
    }
    /// <summary>
    /// The three totals are always refreshed; the rule and limit pair follows the tab in index, and
    /// a value outside 1 to 3 leaves them unchanged.
    /// </summary>
    private void ResUpdate()
    {
        MyStoreNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone());
        MyWoodNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood());
        MySilverNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());
        if (index == 1)
        {
            ruleNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetRuleStone());
            limitNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLimitStone());
        }
        if (index == 2)
        {
            ruleNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetRuleWood());
            limitNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLimitWood());
        }
        if (index == 3)
        {
            ruleNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetRuleSilver());
            limitNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLimitSilver());
        }
    }
    private void ShowTipMessage()
    {        
    }
    /// <summary>
    /// Refreshes every row showing the changed item, then closes gaps left by rows that hid
    /// themselves. Moveindex starts at 1 when the one-click row holds slot 0. With rows in slots 0
    /// to 3 and the slot-1 row hidden, the rows after it move to y 65 and -85, that is slots 1 and
    /// 2.
    /// </summary>
    void ItemS2CUpdate(int itemId)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        bool isMove = false;
        int Moveindex = 0;
        if (OneClickUse != null && OneClickUse.gameObject.activeSelf)
        {
            Moveindex = 1;
        }
        for (int i = 0; i < totalItem.Count; i++)
        {
            if (totalItem[i] != null && totalItem[i].ItemId == itemId)
            {
                // Rows are re-inited with their own style and ext, so shop rows stay shop rows.
                totalItem[i].InitItemList(itemId, totalItem[i].ItemStyle, totalItem[i].ItemExt);
                if (!totalItem[i].gameObject.activeSelf)
                {
                    // Once a hidden row is met, this and every later row are positioned again, and
                    // the hidden slot is given back by the decrement.
                    isMove = true;
                    Moveindex -= 1;
                }
            }
            if (isMove)
            {
                totalItem[i].gameObject.transform.localPosition = new Vector3(0, -150 * Moveindex + 215, 0);
            }
            Moveindex++;
        }
        for (int i = 0; i < curItemInfo.Count; i++)
        {
            if (curItemInfo[i] != null && curItemInfo[i].ItemId == itemId)
            {
                if (curItemInfo[i].gameObject.activeSelf)
                {
                    curItemInfo[i].InitItemList(itemId, curItemInfo[i].ItemStyle, curItemInfo[i].ItemExt);
                }
            }
        }
        // Wrap-content children showing the item are refreshed in place; their positions belong to
        // UIWrapContent.
        for (int i = 0; i < ItemWrapContentHelper.transform.childCount; i++)
        {
            ItemInfo child = ItemWrapContentHelper.transform.GetChild(i).GetComponent<ItemInfo>();
            if (ItemWrapContentHelper.transform.GetChild(i) != null && child.ItemId == itemId)
            {
                child.InitItemList(itemId, child.ItemStyle, child.ItemExt);
            }
        }
        // The scroll view is repositioned only when a row went away.
        if (isMove)
        {
            UIScrollView temp = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
            temp.RepositionLate();
        }
    }
    /// <summary>
    /// Counts currTime down while bol is set and restarts it at one second each time it reaches
    /// zero.
    /// </summary>
    private void Update()
    {
        if (!bol)
        {
            return;
        }
        currTime -= Time.deltaTime;
        if (currTime <= 0.0f)
        {
            currTime = 1.0f;
        }
    }
    /// <summary>
    /// Takes a pooled row and places it at y = 215 - 150 * index; index 0 gives 215, 1 gives 65 and
    /// 2 gives -85. ItemState 1 is used for owned rows and 2 for shop rows.
    /// </summary>
    void CreatMyItemList(int itemId, int ItemState, int ext = 0, int index = 0)
    {
        ItemInfo ItemInfoList = GetFreeItemInfo();
        ItemInfoList.gameObject.transform.localPosition = new Vector3(0, -150 * index + 215, 0);
        if (ExlField_Item.GetItemTypeState(itemId))
        {
            ItemInfoList.gameObject.name = "ItemList000";
        }
        else
        {
            ItemInfoList.gameObject.name = "ItemList" + string.Format("{0:d3}", itemId);
        }
        itemList.Add(ItemInfoList);
        ItemInfoList.ItemUIObj = gameObject;
        ItemInfoList.FunctionSendMessage = this.gameObject;
        if (Game.ItemsMgr.ItemOwnCount(itemId) == 0)
        {
            ItemInfoList.FunctionName = "ClickBuyItem";
        }
        else
        {
            ItemInfoList.FunctionName = "ClickUseItem";
        }
        ItemInfoList.InitItemList(itemId, ItemState, ext);
    }
    /// <summary>
    /// Returns the first inactive pooled row after activating it, or instantiates the prefab under
    /// ItemParents and adds it to the pool. The prefab is loaded once per component.
    /// </summary>
    ItemInfo GetFreeItemInfo()
    {
        if (ItemPrefab == null)
        {
            ItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/ItemList", false, true);
        }
        for (int i = 0; i < totalItem.Count; i++)
        {
            if (totalItem[i] != null && !totalItem[i].gameObject.activeSelf)
            {
                totalItem[i].gameObject.SetActive(true);
                return totalItem[i];
            }
        }
        GameObject clone = NGUITools.AddChild(ItemParents, ItemPrefab);
        ItemInfo temp = clone.GetComponent<ItemInfo>();
        totalItem.Add(temp);
        return temp;
    }
    /// <summary>
    /// Returns true when the use may go ahead: any non-accelerator item, or an accelerator while
    /// the carrier is below max level. It returns false for ids below 1 and for accelerators on a
    /// max-level carrier.
    /// </summary>
    bool JudgeCVExpItemUseError(int itemId)
    {
        if (itemId < 1)
        {
            return false;
        }
        int itemType = ExlField_Item.GetItemType(itemId);
        if (itemType != (int)ItemBox.ResourcesAccelerators)
        {
            return true;
        }
        if (_CurrCVBase.CurLevel < ExlField_CVLevel.GetMaxCVLevel())
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns true when using count accelerators would reach the carrier's max-level experience
    /// cap. It then shows a confirm box and keeps the count for the confirm callback. For example,
    /// exp 900 with Arg1 50 and count 3 gives 1050, which reaches a cap of 1000 and defers the use.
    /// </summary>
    bool CVExpItemUseMaxLevelTishi(int itemId, int count)
    {
        if (itemId < 1)
        {
            return false;
        }
        ExlRow itemRow = ExlDataMgr.Item.GetRowById(itemId);
        if (itemRow == null)
        {
            return false;
        }
        int itemType = int.Parse(itemRow.GetRowField(ExlField_Item.ItemType).ToString());
        if (itemType != (int)ItemBox.ResourcesAccelerators)        
        {
            return false;
        }
        int CVMaxLevel = ExlField_CVLevel.GetMaxCVLevel();
        int currExp = int.Parse(itemRow.GetRowField(ExlField_Item.Arg1).ToString());
        int CVQuality = ExlField_CVData.GetQuality(_CurrCVBase.CurrCvInfo.infoId);
        long CVMaxLevelMaxExp = ExlField_CVLevel.GetMaxLevelMaxExp(CVQuality, _CurrCVBase.CurrCvInfo.level);
        if (CVMaxLevelMaxExp <= _CurrCVBase.CurrCvInfo.exp + currExp * count)
        {
            MessageCase messageCase = new MessageCase();
            // The confirm callback gets itemId as its only argument; useItemCount supplies the
            // count.
            messageCase.Show(FString.Format(ExlDataMgr.GetText(2000400), CVMaxLevel.ToString()), null, ClickCVLevelItemProcess, null, itemId);
            useItemCount = count;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Row callback for owned items. The carrier check comes first. A quick-use item owned more
    /// than once opens the quantity window; anything else is used once.
    /// </summary>
    void ClickUseItem(int itemId)
    {
        if (!JudgeCVExpItemUseError(itemId))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127046, false, ExlField_CVLevel.GetMaxCVLevel());
            return;
        }
        if (ExlField_Item.GetQuickUseById(itemId))
        {
            int count = Game.ItemsMgr.ItemOwnCount(itemId);
            if (count > 1)
            {
                ComponentBase temp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Items/ItemUseMoreUI");
                if (temp == null)
                {
                    return;
                }
                ItemUseMoreUI ItemMore = (ItemUseMoreUI)temp;
                ItemMore.Init(1, count, itemId, UseCommonItem);
                return;
            }
        }
        UseCommonItem(1, itemId);
    }
    /// <summary>
    /// obj1 is the count and obj2 the item id. An item that would overflow the carrier cap stops
    /// here and waits for the confirm box.
    /// </summary>
    void UseCommonItem(object obj1, object obj2)
    {
        if (CVExpItemUseMaxLevelTishi((int)obj2, (int)obj1))
        {
            return;
        }
        UseItem(obj1, obj2);
    }
    void ClickCVLevelItemProcess(object obj1)
    {
        UseItem(useItemCount, obj1);
    }
    /// <summary>
    /// The count is raised to at least 1. If a callback was set, it gets the item instead of the
    /// server; items 95 and 96 first need their march, read from ObjFunction, to be in state 1, 2
    /// or 6.
    /// </summary>
    void UseItem(object obj1, object obj2)
    {
        int itemCount = (int)obj1;
        if (itemCount < 1)
        {
            itemCount = 1;
        }
        int itemId = (int)obj2;
        if (ItemFunctionEvt != null)
        {
            if (itemId == 95 || itemId == 96)
            {
                // In the world view the march is looked up through the world's march manager;
                // elsewhere it is searched in the player's battle march list.
                if (WorldUIMain.Instance.isInWorld)
                {
                    int marchId = (int)ObjFunction;
                    WorldMarchMgr worldMarchMgr = World.Instance.GetWorldMarchMgr(marchId);
                    if (worldMarchMgr == null || worldMarchMgr.marchState != 1 && worldMarchMgr.marchState != 6 && worldMarchMgr.marchState != 2)
                    {
                        if (worldMarchMgr == null)
                        {
                            GUIDebugger.AddDebugString("MGR = NULL!");
                        }
                        else
                        {
                            GUIDebugger.AddDebugString("marchState = WRONG!");
                        }
                        MessageCase messageCase = new MessageCase();
                        messageCase.ShowSingleBtn(ExlDataMgr.GetText(3904), null);
                        return;
                    }
                    ItemFunctionEvt(ObjFunction, itemId);
                }
                else
                {
                    int marchId = (int)ObjFunction;
                    foreach (var item in Game.MyMarchListMgr.MyBattleMarchInfoList)
                    {
                        if (item.Value.state == 1 || item.Value.state == 6 || item.Value.state == 2)
                        {
                            if (item.Value.marchId == marchId)
                            {
                                ItemFunctionEvt(ObjFunction, itemId);
                                return;
                            }
                        }
                    }
                    MessageCase messageCase = new MessageCase();
                    messageCase.ShowSingleBtn(ExlDataMgr.GetText(3904), null);
                    return;
                }
            }
            else
            {
                ItemFunctionEvt(ObjFunction, itemId);
            }
        }
        else
        {
            LittleLoading.Open(10);
            // For type-state items the whole owned count is used, whatever count was chosen.
            if (ExlField_Item.GetItemTypeState(itemId))
            {
                itemCount = Game.ItemsMgr.ItemOwnCount(itemId);
            }
            GameDebug.Log("发送了使用道具的消息：" + ProduceId + " " + itemId + " " + itemCount);
            // -1 sends a plain use; a set carrier sends an experience use on that carrier.
            if (ProduceId == -1)
            {
                GameSendMsg.C2SItemUSe(itemId, itemCount);
            }
            else
            {
                GameSendMsg.C2SExpItemUSe(ProduceId, itemId, itemCount);
            }
        }
    }
    /// <summary>
    /// Null-tolerant add and remove of the use callback.
    /// </summary>
    private void InitFunction(ItemUseFunction function)
    {
        if (function != null)
        {
            ItemFunctionEvt += function;
        }
    }
    private void DisFunction(ItemUseFunction function)
    {
        if (function != null)
        {
            ItemFunctionEvt -= function;
        }
    }
    private void ResourcesNum()
    {
        MyStoreNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalStone());
        MyWoodNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalWood());
        MySilverNum.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());
    }
    /// <summary>
    /// Entry for the resource tabs. It switches to resource mode, sets the layout for the chosen
    /// type and builds the list through InitItemRes, either here or inside InitStart.
    /// </summary>
    public void InitItemResources(ItemBox resourcesType = ItemBox.ResourcesStone)
    {
        Type = ItemCommonType.ItemResourceCommonPanel;
        myResourcesType = resourcesType;
        if (hasInit) InitItemRes(myResourcesType);
        ResIsOpen(resourcesType);
        InitStart();
    }
    public void isTwoLayerWindow()
    {
        IsTwoLaberWindow = true;
    }
    /// <summary>
    /// Picks the tab by calling its click handler, which rebuilds the list, then sets the three
    /// radio buttons. A type other than stone, wood or silver builds no list but still marks radio
    /// 0.
    /// </summary>
    void InitItemRes(ItemBox resourcesType)
    {
        BgSpr.height = 625;
        ItemTypeBtnPanel.SetActive(true);
        LabelTitleMiaoShu.transform.localPosition = Vector3.zero;
        LabelTitleMiaoShu.transform.localPosition = Vector3.zero;
        bol = true;
        ResUpdate();
        int radioNum = 0;
        if (resourcesType == ItemBox.ResourcesStone)
        {
            ClickStoneBtn();
            radioNum = 0;
        }
        else if (resourcesType == ItemBox.ResourcesWood)
        {
            ClickWoodBtn();
            radioNum = 1;
        }
        else if (resourcesType == ItemBox.ResourcesSilver)
        {
            ClickSilverBtn();
            radioNum = 2;
        }
        for (int i = 0; i < 3; i++)
        {
            if (i == radioNum)
            {
                RadionBtn[i].Set(true);
                Singleton<Game>.Instance.ChangResItemRadioButton(0, RadionBtn[i].gameObject, NumBg[i], ResSpr[i]);
            }
            else
            {
                RadionBtn[i].Set(false);
                Singleton<Game>.Instance.ChangResItemRadioButton(1, RadionBtn[i].gameObject, NumBg[i], ResSpr[i]);
            }
        }
    }
    /// <summary>
    /// Layout by box. The three resources with ResourceSwitch open show the info panel with top 5
    /// and middle 275. With it closed the info panel is hidden, top is 110 and middle is left as it
    /// was. Every other box gets top 15 and middle 156.
    /// </summary>
    private void ResIsOpen(ItemBox resourcesType)
    {
        if (resourcesType == ItemBox.ResourcesStone || resourcesType == ItemBox.ResourcesWood || resourcesType == ItemBox.ResourcesSilver)
        {
            if (Game.FunctionMgr.IsOpenModule(FunctionSwitchType.ResourceSwitch))
            {
                limitName.text = ExlDataMgr.GetText(2001010);
                ruleName.text = ExlDataMgr.GetText(2001009);
                ResInfoPanel.gameObject.SetActive(true);
                ItemParents.transform.parent.localPosition = new Vector3(0, -100f, 0);
                ItemWrapContentHelper.transform.parent.localPosition = new Vector3(0, -100f, 0);
                SetTop(5);
                SetMiddle(275);
            }
            else
            {
                ItemParents.transform.parent.localPosition = new Vector3(0f, -100, 0);
                ItemWrapContentHelper.transform.parent.localPosition = new Vector3(0f, -100, 0);
                ResInfoPanel.gameObject.SetActive(false);
                SetTop(110);
            }
        }
        else
        {
            ResInfoPanel.gameObject.SetActive(false);
            SetTop(15);
            SetMiddle(156);
        }
    }
    /// <summary>
    /// Main entry. It sets the header and layout for the box, keeps the callback and its argument,
    /// reads the box's id list and builds the rows. For AddPlanetMarchFight, msgObj must be an int
    /// march id; the panel layout changes only when that march is found.
    /// </summary>
    public void InitItemCommon(int itemBox, ItemUseFunction function = null, object msgObj = null)
    {
        ThisItemBox = itemBox;
        InitCommonActionUI(itemBox);
        if (itemBox == (int)ItemBox.AddPlanetMarchFight)
        {
            QueuetimeObj.SetActive(true);
            SetTop(5);
            SetMiddle(169);
            QueueTimeMarchInItem marchItem = QueuetimeObj.GetComponent<QueueTimeMarchInItem>();
            foreach (var item in Game.MyMarchListMgr.MyBattleMarchInfoList)
            {
                if (item.Value.marchId == (int)msgObj)
                {
                    BgSpr.height = 625;
                    ItemParents.transform.parent.localPosition = new Vector3(0, 0, 0);
                    ItemWrapContentHelper.transform.parent.localPosition = new Vector3(0, 0, 0);
                    ResInfoPanel.gameObject.SetActive(false);
                    marchItem.InitPBMarchInfo(item.Value);
                    break;
                }
            }
        }
        else
        {
            ResIsOpen((ItemBox)itemBox);
            QueuetimeObj.SetActive(false);
        }
        // Resetting Type here means the nested InitStart call below, reached from InitItemRes
        // through a tab click, does not build the resource list a second time.
        Type = ItemCommonType.ItemCommonPanel;
        ObjFunction = msgObj;
        Oldfunction = function;
        InitFunction(function);
        var temp = ExlDataMgr.ItemBox.GetRowById(itemBox);
        if (temp != null)
        {
            string time = temp.GetRowField(ExlField_ItemBox.TypeOrID).ToString();
            values = time.Split(',');
            // For the sweep box the configured list is replaced by the sweep item ids for the
            // current pirate level.
            if (itemBox == (int)ItemBox.SweepTips)
            {
                int[] itemId = ExlField_Item.GetPirateSweep(ExlField_Item.GetCurrPirateLv());
                string[] value = new string[itemId.Length];
                for (int i = 0; i < itemId.Length; i++)
                {
                    value[i] = itemId[i].ToString();
                }
                values = value;
            }
            // BoxRule 0 makes AddChild treat each value as an item type; any other value makes it
            // treat each as an item id.
            int boxRule = (int)temp.GetRowField(ExlField_ItemBox.BoxRule);
            // Hiding every old row first lets the pool hand rows out again from its first entry.
            SetAllFalse();
            if (itemBox == (int)ItemBox.AccelerationItem)
            {
                ItemParents.transform.parent.gameObject.SetActive(false);
                ItemWrapContentHelper.transform.parent.gameObject.SetActive(true);
                if (wrapContent == null)
                {
                    wrapContent = ItemWrapContentHelper.GetComponent<UIWrapContent>();
                }
                if (WrapContentHelper == null)
                {
                    WrapContentHelper = UIWrapContentHelper.Create(wrapContent);
                }
                if (WrapContentHelper != null)
                {
                    WrapContentHelper.ResetScroll();
                    WrapContentHelper.Refresh(values.Length, 2, 3);
                }
                ResouseToggle.gameObject.SetActive(false);
                if (ResouseDifference > 0)
                {
                    ResouseToggle.gameObject.SetActive(true);
                }
                None.SetActive(false);
                int count =0;
                for (int i = 0;i < ItemWrapContentHelper.transform.childCount;i ++)
                {
                    if (ItemWrapContentHelper.transform.GetChild(i).gameObject.activeSelf)
                    {
                        count++;
                    }
                }
                // The empty marker follows the number of active children right after Refresh.
                None.SetActive(count == 0);
            }
            else
            {
                ItemParents.transform.parent.gameObject.SetActive(true);
                ItemWrapContentHelper.transform.parent.gameObject.SetActive(false);
                // Rows are created over several frames by the coroutine, so values must not change
                // until it finishes.
                StartCoroutine(AddChild(boxRule));
            }
        }
        InitStart();
    }
    /// <summary>
    /// Anchors both list panels to the top edge (relative 1) and pushes them down by topposition;
    /// SetTop(110) puts both tops 110 units below it.
    /// </summary>
    private void SetTop(int topposition)
    {
        if (ItemP == null)
        {
            ItemP = ItemParents.transform.parent.GetComponent<UIPanel>();
        }
        ItemP.topAnchor.relative = 1.0f;
        ItemP.topAnchor.absolute = -topposition;
        if (ItemW == null)
        {
            ItemW = ItemWrapContentHelper.transform.parent.GetComponent<UIPanel>();
        }
        ItemW.topAnchor.relative = 1.0f;
        ItemW.topAnchor.absolute = -topposition;
    }
    private void SetMiddle(int topposition)
    {
        Middle.topAnchor.absolute = -topposition;
    }
    /// <summary>
    /// The speed box shows the carrier level block and hides the title label. Other boxes hide the
    /// carrier block and show the label, unless cross-server or league join state hides it.
    /// </summary>
    void InitCommonActionUI(int itemBox)
    {
        if (itemBox == (int)ItemBox.ResourcesSpeed)
        {
            BgSpr.height = BaseLevelBgSprHeight;
            if (BaseLevelGetItemUI != null && !BaseLevelGetItemUI.activeSelf)
            {
                BaseLevelGetItemUI.SetActive(true);
            }
            if (LabelTitleMiaoShu != null && LabelTitleMiaoShu.gameObject.activeSelf)
            {
                LabelTitleMiaoShu.gameObject.SetActive(false);
            }
        }
        else
        {
            if (BaseLevelGetItemUI != null && BaseLevelGetItemUI.activeSelf)
            {
                BaseLevelGetItemUI.SetActive(false);
            }
            if (Game.CrossServerMgr.IsCrossServer)
            {
                if (LabelTitleMiaoShu != null && LabelTitleMiaoShu.gameObject.activeSelf)
                {
                    LabelTitleMiaoShu.gameObject.SetActive(false);
                }
            }
            else if (Game.LeagueMatchMgr.GetJoinState())
            {
                if (LabelTitleMiaoShu != null && LabelTitleMiaoShu.gameObject.activeSelf)
                {
                    LabelTitleMiaoShu.gameObject.SetActive(false);
                }
            }
            else if (LabelTitleMiaoShu != null && !LabelTitleMiaoShu.gameObject.activeSelf)
            {
                LabelTitleMiaoShu.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Order matters: the carrier holder and label prefixes are set before the labels are filled,
    /// the list is built next, and ProduceId last. ProduceId is read only by later clicks. The
    /// CVData row for the carrier's info id must exist.
    /// </summary>
    public void InitBaseLevelUI(net_pb.S2CAirCraftCarrier cvInfo, int itemBox)
    {
        if (_CurrCVBase == null)
        {
            _CurrCVBase = new CVBaseItem();
        }
        _CurrCVBase.CurrCvInfo = cvInfo;
        ExlRow row = ExlDataMgr.CVData.GetRowById(_CurrCVBase.CurrCvInfo.infoId);
        _CurrCVBase.CurCVQuality = (int)row.GetRowField(ExlField_CVData.CVQuality_New);
        AutoText baseText = BaseLevelLabel.GetComponent<AutoText>();
        if (baseText != null)
        {
            _CurrCVBase.SCVBaseLevel = ExlDataMgr.GetText(baseText.index);
        }
        AutoText expText = BaseExpLabel.GetComponent<AutoText>();
        if (expText != null)
        {
            _CurrCVBase.SCVExpLevel = ExlDataMgr.GetText(expText.index);
        }
        UpdateCVBaseLevelInfo(_CurrCVBase.CurrCvInfo);
        InitItemCommon(itemBox);
        InitExpProduceId(_CurrCVBase.CurrCvInfo.produceId);
    }
    /// <summary>
    /// Ignores updates for other carriers and while hidden. Level, max exp and slider are derived
    /// from the new info; for example, exp 250 of max 1000 sets the slider to 0.25.
    /// </summary>
    public void UpdateCVBaseLevelInfo(net_pb.S2CAirCraftCarrier newCV)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (newCV == null || _CurrCVBase == null)
        {
            return;
        }
        if (_CurrCVBase.CurrCvInfo.produceId != newCV.produceId)
        {
            return;
        }
        _CurrCVBase.CurrCvInfo = newCV;
        _CurrCVBase.CurrMaxExp = ExlField_CVLevel.GetMaxExpByLv(_CurrCVBase.CurCVQuality, _CurrCVBase.CurrCvInfo.level);
        _CurrCVBase.CurLevel = _CurrCVBase.CurrCvInfo.level;
        BaseLevelLabel.text = _CurrCVBase.SCVBaseLevel + " " + _CurrCVBase.CurrCvInfo.level + " ";
        BaseExpLabel.text = _CurrCVBase.SCVExpLevel + " " + GameCoinUtil.ToQianFenHaoString(_CurrCVBase.CurrCvInfo.exp) + " / " + GameCoinUtil.ToQianFenHaoString(_CurrCVBase.CurrMaxExp) + " ";
        BaseExpSlider.value = _CurrCVBase.CurrCvInfo.exp / (float)_CurrCVBase.CurrMaxExp;
    }
    /// <summary>
    /// Hides every child of ItemParents, pooled rows and the one-click row alike.
    /// </summary>
    public void SetAllFalse()
    {
        for (int i = 0; i < ItemParents.transform.childCount; i++)
        {
            ItemParents.transform.GetChild(i).gameObject.SetActive(false);
        }
        if (OneClickUse != null)
        {
            OneClickUse.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// ItemIndex starts at 1 when ResouseDifference is positive, leaving slot 0 for the one-click
    /// row. For boxRule 0 each value is an item type: owned unsellable items of that type come
    /// first, then every sellable config row of that type. Otherwise each value is an item id:
    /// owned copies come first, then one shop row if it is sellable.
    /// </summary>
    IEnumerator AddChild(int boxRule)
    {
        int ItemIndex = 0;
        ResouseToggle.gameObject.SetActive(false);
        if (ResouseDifference > 0)
        {
            ResouseToggle.gameObject.SetActive(true);
            ItemIndex = 1;
        }
        None.SetActive(false);
        for (int i = 0; i < values.Length; i++)
        {
            int boxId = int.Parse(values[i]);
            isHaveSweep = false;
            if (boxRule == 0)
            {
                foreach (var item in Game.ItemsMgr.ItemAllList)
                {
                    var row = ExlDataMgr.Item.GetRowById(item.item_id);
                    if (row == null)
                    {                     
                        continue;
                    }
                    int itemType = (int)row.GetRowField(ExlField_Item.ItemType);
                    if (itemType == boxId && (int)row.GetRowField(ExlField_Item.IFSell) == 0 && item.num > 0)
                    {
                        CreatMyItemList(item.item_id, 1, 1, ItemIndex);
                        AddResouseNotes(item.item_id);
                        ItemIndex++;
                        // Pause yields once the fourth row is placed. Rows 1 to 3 are built in the
                        // same frame, and each later row gets a frame of its own.
                        if (Pause(ItemIndex))
                        {
                            yield return 0;
                        }
                    }
                }
                for (int j = 0; j <= ExlDataMgr.Item.GetRowCount(); j++)
                {
                    var row = ExlDataMgr.Item.GetRowByIndex(j);
                    if (row == null)
                    {
                        continue;
                    }
                    int itemType = (int)row.GetRowField(ExlField_Item.ItemType);
                    int itemId = (int)row.GetRowField(ExlField_Item.ItemID);
                    if (itemType == boxId && (int)row.GetRowField(ExlField_Item.IFSell) == 1)
                    {
                        CreatMyItemList(itemId, 2, 0, ItemIndex);
                        AddResouseNotes(itemId);
                        ItemIndex++;
                        if (Pause(ItemIndex))
                        {
                            yield return 0;
                        }
                    }
                }
            }
            else
            {
                foreach (var item in Game.ItemsMgr.ItemAllList)
                {
                    var row = ExlDataMgr.Item.GetRowById(item.item_id);
                    if (row == null)
                    {
                        continue;
                    }
                    int itemId = (int)row.GetRowField(ExlField_Item.ItemID);
                    if (itemId == boxId && (int)row.GetRowField(ExlField_Item.IFSell) == 0 && item.num > 0)
                    {
                        CreatMyItemList(item.item_id, 1, 1, ItemIndex);
                        AddResouseNotes(itemId);
                        ItemIndex++;
                        if (Pause(ItemIndex))
                        {
                            yield return 0;
                        }
                    }
                }
                var data = ExlDataMgr.Item.GetRowById(boxId);
                if (data != null && (int)data.GetRowField(ExlField_Item.IFSell) == 1)
                {
                    CreatMyItemList(boxId, 2, 0, ItemIndex);
                    AddResouseNotes(boxId);
                    ItemIndex++;
                    // The result is not used, so this last row of an id entry never yields; only
                    // the reposition at index 4 takes effect.
                    Pause(ItemIndex);
                }
            }
        }
        // The one-click row is made or reused only when there is a difference to cover and at
        // least one owned note.
        if (ResouseDifference > 0 && ResouseNotes != null && ResouseNotes.Count > 0)
        {
            if (OneClickUse == null)
            {
                GameObject oneClickPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Items/OneClickUseItem", false, true);
                GameObject clone = NGUITools.AddChild(ItemParents, oneClickPrefab);
                clone.transform.localPosition = new Vector3(0, 215, 0);
                clone.gameObject.name = "ItemList00";
                OneClickUse = clone.GetComponent<OneClickUseItemUI>();
            }
            OneClickUse.gameObject.SetActive(true);
            OneClickUse.Init(index, ClickOneUse);
            UIScrollView temp = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
            temp.RepositionLate();
        }
        // Sorts notes by Arg1 ascending. A type-state entry compares as larger than the other
        // entry, so Arg1 values 500, 100 and a type-state item sort as 100, 500, type-state;
        // Calculation reads the type-state item from the last place.
        ResouseNotes.Sort((ResouseNote s1, ResouseNote s2) =>
        {
            int s1Index = (int)ExlDataMgr.Item.GetRowById(s1.ResouseItemID).GetRowField(ExlField_Item.Arg1);
            int s2Index = (int)ExlDataMgr.Item.GetRowById(s2.ResouseItemID).GetRowField(ExlField_Item.Arg1);
            if (ExlField_Item.GetItemTypeState(s2.ResouseItemID))
            {
                s2Index = s1Index + 1;
            }
            if (ExlField_Item.GetItemTypeState(s1.ResouseItemID))
            {
                s1Index = s2Index + 1;
            }
            return s1Index.CompareTo(s2Index);
        });
        None.SetActive(ItemIndex == 0);
    }
    /// <summary>
    /// Trims the notes to what covers the difference. With the toggle on it sends them at once;
    /// otherwise it opens the one-key window with the notes, their total and the tab, which sends
    /// through the same method on confirm.
    /// </summary>
    private void ClickOneUse()
    {
        Calculation();
        if (ResouseToggle.GetComponent<UIToggle>().value)
        {
            SendOneClickUerMessage();
        }
        else
        {
            ComponentBase temp = WorldUIMain.Instance.OpenWindowsBase("Prefabs/QueueTimePrefab/QueueTimeOneKeySpeedUpUI");
            QueueTimeOneKeySpeedUpUI QueueTimeOneKeySpeedUp = (QueueTimeOneKeySpeedUpUI)temp;
            QueueTimeOneKeySpeedUp.InitOneKeyUseUI(ResouseNotes, GetResouseCount(), new System.Action(SendOneClickUerMessage), index);
        }
    }
    /// <summary>
    /// The batch request is sent before the window closes, because closing may clear ResouseNotes.
    /// </summary>
    private void SendOneClickUerMessage()
    {
        GameSendMsg.C2SResItemBatchUse(ResouseNotes);
        CloseUIWindow();
    }
    /// <summary>
    /// Lowers note counts, starting from the largest Arg1, until only about the difference is left.
    /// With A at 100 x5 and B at 1000 x3 the total is 3500; for a difference of 1200, B drops to 1
    /// and then A to 2, giving exactly 1200. A total of zero or below the difference leaves every
    /// note unchanged.
    /// </summary>
    private void Calculation()
    {
        long TotalCount = GetResouseCount();
        if (TotalCount <= 0)
        {
            return;
        }
        if (TotalCount < ResouseDifference)
        {
            return;
        }
        int i = 1;
        // The difference is taken down on a copy, so that a second press (after the confirm window
        // was closed) trims the list that the first left by the same difference.
        long difference = ResouseDifference;
        // A type-state item counts by its owned count. If that alone covers the difference, it
        // becomes the only note with count 1; otherwise its amount is taken from both sides and
        // the loop starts at the entry before it.
        if (ExlField_Item.GetItemTypeState(ResouseNotes[ResouseNotes.Count - 1].ResouseItemID))
        {
            i = 2;
            if (ResouseNotes[ResouseNotes.Count - 1].ResouseCount >= ResouseDifference)
            {
                ResouseNote tempResouseNotes = ResouseNotes[ResouseNotes.Count - 1];
                tempResouseNotes.ResouseCount = 1;
                ResouseNotes.Clear();
                ResouseNotes.Add(tempResouseNotes);
                return;
            }
            difference -= ResouseNotes[ResouseNotes.Count - 1].ResouseCount;
            TotalCount -= ResouseNotes[ResouseNotes.Count - 1].ResouseCount;
            ResouseNotes[ResouseNotes.Count - 1].ResouseCount = 1;
        }
        ExlRow item;
        long OneResouse;
        long ResouseTotal;
        for (int j = ResouseNotes.Count - i; j >= 0; j--)
        {
            item = ExlDataMgr.Item.GetRowById(ResouseNotes[j].ResouseItemID);
            OneResouse = (int)item.GetRowField(ExlField_Item.Arg1);
            ResouseTotal = TotalCount - difference;
            if (ResouseTotal <= 0)
            {
                // Once there is no surplus left, every entry still listed is needed.
                break;
            }
            // An entry whose single Arg1 exceeds the surplus is kept whole.
            if (ResouseTotal >= OneResouse)
            {
                int TempTownium = (int)(ResouseTotal / OneResouse);
                // When more units could go than the note holds, the whole note is dropped. Going
                // downward keeps the lower indices valid after Remove.
                if (TempTownium > ResouseNotes[j].ResouseCount)
                {
                    TotalCount -= ResouseNotes[j].ResouseCount * OneResouse;
                    ResouseNotes.Remove(ResouseNotes[j]);
                }
                else
                {
                    TotalCount -= TempTownium * OneResouse;
                    ResouseNotes[j].ResouseCount -= TempTownium;
                }
            }
        }
    }
    /// <summary>
    /// Collects only while a difference is set and only items the player owns, with their full
    /// owned count.
    /// </summary>
    private void AddResouseNotes(int itemId)
    {
        if (ResouseDifference <= 0)
        {
            return;
        }
        int count = Game.ItemsMgr.ItemOwnCount(itemId);
        if (count <= 0)
        {
            return;
        }
        ResouseNote item = new ResouseNote();
        item.Init(itemId, count);
        ResouseNotes.Add(item);
    }
    /// <summary>
    /// Returns true from the fourth row on; at exactly four it also repositions both scroll views
    /// once.
    /// </summary>
    public bool Pause(int ItemIndex)
    {
        if (ItemIndex >= 4)
        {
            if (ItemIndex == 4)
            {
                UIScrollView temp = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
                temp.RepositionLate();

                UIScrollView temp2 = ItemWrapContentHelper.transform.parent.gameObject.GetComponent<UIScrollView>();
                temp2.RepositionLate();
            }
            return true;
        }
        return false;
    }
    public void InitExpProduceId(int ProduceId)
    {
        this.ProduceId = ProduceId;
    }
    /// <summary>
    /// Clears the one-click state only if a tab click had armed the flag, then disarms it. So
    /// resource panels drop their difference on close, and other boxes keep it.
    /// </summary>
    public void CloseUIWindow()
    {
        ClearOneClickUse();
        ISClearResouseDifference = false;
        if (IsTwoLaberWindow)
        {
            WorldUIMain.Instance.CloseWindowsBase();
        }
        else
        {
            WorldUIMain.Instance.CloseUIWindow();
        }
    }
    /// <summary>
    /// On the first call after disarming it only arms the flag. Because of that, the first tab
    /// click of an opening keeps the notes and a later tab click clears them and the difference.
    /// </summary>
    private void ClearOneClickUse()
    {
        if (!ISClearResouseDifference)
        {
            ISClearResouseDifference = true;
            return;
        }
        ResouseNotes.Clear();
        ResouseDifference = 0;
    }
    /// <summary>
    /// Opens a tip built from three text rows joined by line breaks, placed at a fixed offset from
    /// this panel.
    /// </summary>
    public void OnClickHelpBtn2()
    {
        DesTipMgr.OnenTip(string.Empty, Str(), this.gameObject, new Vector3(-170, 170f, 0), false, true);
    }
    public string Str()
    {
        string temp = string.Format("{0}\r\n{1}\r\n{2} ", ExlDataMgr.GetText(2001011), ExlDataMgr.GetText(2001012), ExlDataMgr.GetText(2001013));
        return temp;
    }
    /// <summary>
    /// index is set before InitItemCommon because AddChild hands it to the one-click row. Radio
    /// state 0 marks the selected tab and 1 the others, followed by the stone limit, rule and gift.
    /// </summary>
    void ClickStoneBtn()
    {
        ClearOneClickUse();
        index = 1;
        InitItemCommon((int)ItemBox.ResourcesStone);
        Singleton<Game>.Instance.ChangResItemRadioButton(0, RadionBtn[0].gameObject, NumBg[0], ResSpr[0]);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, RadionBtn[1].gameObject, NumBg[1], ResSpr[1]);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, RadionBtn[2].gameObject, NumBg[2], ResSpr[2]);
        limitNum.text=GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLimitStone());
        ruleNum.text=GameCoinUtil.CoinFormat(Game.LocalResMgr.GetRuleStone());
        ShowResGift(ResourceType.EStone);
    }
    /// <summary>
    /// Same sequence as the stone tab, for wood (index 2, radio 1).
    /// </summary>
    void ClickWoodBtn()
    {
        ClearOneClickUse();
        index = 2;
        InitItemCommon((int)ItemBox.ResourcesWood);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, RadionBtn[0].gameObject, NumBg[0], ResSpr[0]);
        Singleton<Game>.Instance.ChangResItemRadioButton(0, RadionBtn[1].gameObject, NumBg[1], ResSpr[1]);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, RadionBtn[2].gameObject, NumBg[2], ResSpr[2]);
        limitNum.text=GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLimitWood());
        ruleNum.text=GameCoinUtil.CoinFormat(Game.LocalResMgr.GetRuleWood());
        ShowResGift(ResourceType.EWood);
    }
    /// <summary>
    /// Same sequence for silver (index 3, radio 2).
    /// </summary>
    void ClickSilverBtn()
    {
        ClearOneClickUse();
        index = 3;
        InitItemCommon((int)ItemBox.ResourcesSilver);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, RadionBtn[0].gameObject, NumBg[0], ResSpr[0]);
        Singleton<Game>.Instance.ChangResItemRadioButton(1, RadionBtn[1].gameObject, NumBg[1], ResSpr[1]);
        Singleton<Game>.Instance.ChangResItemRadioButton(0, RadionBtn[2].gameObject, NumBg[2], ResSpr[2]);
        limitNum.text=GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLimitSilver());
        ruleNum.text=GameCoinUtil.CoinFormat(Game.LocalResMgr.GetRuleSilver());
        ShowResGift(ResourceType.ESilver);
    }
    /// <summary>
    /// Stores the gift string for the resource in the manager and initialises the gift UI when it
    /// is non-empty or when forced. The background is then kept opposite to the gift UI's shown
    /// state: a shown gift with an active background hides the background.
    /// </summary>
    private void ShowResGift(ResourceType resType,bool isShowNull=false)
    {
        Game.UpgradeGiftMgr.Getitem = Game.UpgradeGiftMgr.GetResGift(resType);
        if (!Game.UpgradeGiftMgr.Getitem.Equals(string.Empty)||isShowNull)
        {
            upGift.InitUpGiftUI(true);
        }
        if (UpGiftBg.activeSelf == upGift.GetShowState())
        {
            UpGiftBg.SetActive(!upGift.GetShowState());
        }
    }
    /// <summary>
    /// Sums what the notes would give: Arg1 times count for ordinary items, so 100 x5 gives 500,
    /// and the owned count for type-state items. An empty list gives 0.
    /// </summary>
    private long GetResouseCount()
    {
        long TotalCount = 0;
        if (ResouseNotes == null || ResouseNotes.Count <= 0)
        {
            return TotalCount;
        }
        ExlRow item = null;
        for (int i = 0; i < ResouseNotes.Count; i++)
        {
            if (ExlField_Item.GetItemTypeState(ResouseNotes[i].ResouseItemID))
            {
                TotalCount += Game.ItemsMgr.ItemOwnCount(ResouseNotes[i].ResouseItemID);
            }
            else
            {
                item = ExlDataMgr.Item.GetRowById(ResouseNotes[i].ResouseItemID);
                TotalCount += (long)(int)item.GetRowField(ExlField_Item.Arg1) * ResouseNotes[i].ResouseCount;
            }
        }
        return TotalCount;
    }
}
