/*
 * Builds an exchange shop panel. The left column lists activity tabs as buttons, sorted by
 * descending priority. A tab is listed if it is enabled, passes the exchange library's show check
 * and is inside its start/end window, and the column is padded with blank buttons up to five.
 * Choosing a tab stores its tab id and exchange-group id. RefreshItem then fills the top area with
 * the tab's consumed item and owned count, and the lower table with that group's exchange entries.
 * ExchangeLib is shared state: the ActivityTab row last passed to UpdateConfig decides the end
 * time that Update counts down. Server exchange events, subscribed while the panel is enabled,
 * call RefreshItem again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class MunitionsShop : ComponentBase
{
    public UITexture NPCTex;

    //右侧兑换物品
    public UITexture Icon;
    public UILabel Name;
    public UILabel OwnCount;
    public UITexture QualityBg;

    /// <summary>
    /// Id of the item the open tab consumes, taken from its ConsumeItemID field; InitItemCount and
    /// OnclickConsumeItem both read it, so InitUsedItem must set it before either runs.
    /// </summary>
    private int ItemId;


    //兑换剩余时间
    public UILabel ItemPath;
    public UILabel TabTime;

    public UITable MoreTypeTable;
    public UITable ExchangeRewTable;
    public UIScrollView Sv;

    private string NPCTexPath = "Textures/NewCommonIcons/HD-meinv01";
    private string IconPath;

    private List<OnClickTypeItem> typeBtnList = new List<OnClickTypeItem>();
    private List<OnClickTypeItem> openBtnList = new List<OnClickTypeItem>();
    private Dictionary<int, int> typeList = new Dictionary<int, int>();
    /// <summary>
    /// Both stay -1 until ChooseTypeCallBack receives a click, so a RefreshItem arriving before
    /// that uses -1 as the tab and group id.
    /// </summary>
    private int curOpenTypeId = -1;
    private int curOpenExchangeGroupID = -1;
    private ExchangeShopCro ExchangeLib;
    /// <summary>
    /// Maps exchange entry Eid to ShowPriority for the open group and is refilled on every
    /// InitShouldExchangeItem; Dictionary.Add throws if an Eid repeats within one pass.
    /// </summary>
    private Dictionary<int, int> priorityShowDic = new Dictionary<int, int>();

    //兑换物品表
    private List<ExchangeItem> RewList = new List<ExchangeItem>();
    private List<ItemInfoGroup> RewItemInfoGroupList = new List<ItemInfoGroup>();

    /// <summary>
    /// Realtime timestamp before which Update does nothing, which gives the countdown label one
    /// refresh per second.
    /// </summary>
    float nextTime = 0;
    /// <summary>
    /// Static flag that is true only between OnEnable and OnDisable, so other code can check
    /// whether the panel is showing.
    /// </summary>
    public static bool ISOpenMunitiionsShop = false;
    /// <summary>
    /// When true, the next InitShouldExchangeItem repositions the scroll view. It is set on enable
    /// and on a tab click and cleared after use, so refreshes caused by server events keep the
    /// current scroll position.
    /// </summary>
    bool ISRefreshScrollView = true;

    /// <summary>
    /// Slot (0 or 1) of ItemInfoGroup to fill next, because ordinary entries are laid out two per
    /// group object.
    /// </summary>
    int ItemInfoGroupIndex = 0;
    ItemInfoGroup ItemInfoGroup;

    void OnEnable()
    {
        ISOpenMunitiionsShop = true;
        ISRefreshScrollView = true;
        // Both server responses rebuild the panel through RefreshItem; they are removed again in
        // OnDisable so a hidden panel is not refreshed.
        Singleton<Game>.Instance.S2CExchangeInfosEggEvent += RefreshItem;
        Singleton<Game>.Instance.S2CExchangeShopEggEvent += RefreshItem;
        Init();
    }

    void OnDisable()
    {
        ISOpenMunitiionsShop = false;
        Singleton<Game>.Instance.S2CExchangeInfosEggEvent -= RefreshItem;
        Singleton<Game>.Instance.S2CExchangeShopEggEvent -= RefreshItem;
    }

    public void Init()
    {
        // The texture may not be local yet; DownLoaAssetCallback loads it again when an asset with
        // this path finishes downloading.
        NPCTex.mainTexture = GameAssetCache.LoadTexture(NPCTexPath, true, true, true, true, true, null, DownLoaAssetCallback);

        //左边兑换物品
        ExchangeLib = new ExchangeShopCro();

        InitMoreTypeBtn();
        //进入面板默认打开第一个兑换物品
        if (openBtnList != null && openBtnList.Count > 0)
        {
            // Clicking the first button runs ChooseTypeCallBack, which fills the panel and sends
            // the open request for that tab; with no live tab the right side is left as it was.
            openBtnList[0].OnClickList();
        }
    }

    /// <summary>
    /// Rebuilds the tab buttons. ActivityTab rows are read by id from 1 to the row count, so row
    /// ids are expected to run consecutively from 1. Rows with TabID 0 are skipped, and enabled
    /// rows (IfWork 1) that ExchangeLib marks as shown are collected as TabID to ShowPriority.
    /// These are sorted by descending priority, and only tabs whose window has opened and not yet
    /// closed get a live button.
    /// </summary>
    public void InitMoreTypeBtn()
    {
        if (openBtnList.Count > 0)
        {
            openBtnList.Clear();
        }
        if (typeBtnList.Count > 0)
        {
            typeBtnList.Clear();
        }

        //先做所有兑换的
        for (int i = 0; i < ExlDataMgr.ActivityTab.GetRowCount(); i++)
        {
            int ID = (int)ExlDataMgr.ActivityTab.GetRowById(i + 1).GetRowField(ExlField_ActivityTab.TabID);    //第几页
            int ShowPriority = (int)ExlDataMgr.ActivityTab.GetRowById(i + 1).GetRowField(ExlField_ActivityTab.ShowPriority);   //显示优先级

            int IfWork = (int)ExlDataMgr.ActivityTab.GetRowById(i + 1).GetRowField(ExlField_ActivityTab.IfWork);
            // UpdateConfig points the shared ExchangeLib at this row so that IsShowIp and the time
            // getters answer for it; after the loops it stays on the last row processed.
            ExchangeLib.UpdateConfig(ExlDataMgr.ActivityTab.GetRowById(i + 1));
            int sTime = (int)((ExchangeLib.GetStartTime() - Game.GetServerTimeMilliseconds()) / 1000);  //兑换开始时间
            if (ID == 0)
            {
                continue;
            }

            if (IfWork == 1 && ExchangeLib.IsShowIp())
            {
                if (typeList == null)
                {
                    typeList = new Dictionary<int, int>();
                }
                // A repeated TabID makes Dictionary.Add throw, which stops the rebuild.
                typeList.Add(ID, ShowPriority);
            }
        }

        List<KeyValuePair<int, int>> myList = new List<KeyValuePair<int, int>>(typeList);
        // Sorts by descending priority, so tabs with priority 20 and 10 get buttons in the order
        // 20, then 10; tabs with equal priority have no guaranteed order because List.Sort is
        // unstable.
        myList.Sort(delegate (KeyValuePair<int, int> s1, KeyValuePair<int, int> s2)
        {
            return s2.Value.CompareTo(s1.Value);
        });

        var prefab = GameAssetCache.LoadPrefab("Prefabs/MunitionStore/OnClickTypeItem", false) as GameObject;
        // The old buttons are destroyed here; the button lists were already emptied at the start.
        NGUITools.ClearChildren(MoreTypeTable.transform, false);
        for (int i = 0; i < myList.Count; i++)
        {
            // Looked up by the TabID key, so a tab's TabID must equal its ActivityTab row id.
            ExlRow Row = ExlDataMgr.ActivityTab.GetRowById(myList[i].Key);
            if (Row != null)
            {
                ExchangeLib.UpdateConfig(Row);
                int sTime = (int)((ExchangeLib.GetStartTime() - Game.GetServerTimeMilliseconds()) / 1000);  //兑换开始时间
                int eTime = (int)((ExchangeLib.GetEndTime() - Game.GetServerTimeMilliseconds()) / 1000); //兑换结束时间
                // Times are milliseconds turned into whole seconds by integer division. A start
                // 5000 ms ahead gives sTime 5, so no button is made. A start 2000 ms past with an
                // end 60000 ms ahead gives -2 and 60, so the tab is shown. A start less than 1000
                // ms past truncates to 0 and is not yet shown.
                if (sTime < 0 && eTime > 0)
                {
                    var child = NGUITools.AddChild(MoreTypeTable.gameObject, prefab);
                    if (child != null)
                    {
                        var setTypeItem = child.GetComponent<OnClickTypeItem>();
                        if (setTypeItem != null)
                        {
                            int ExchangeGroupID = (int)Row.GetRowField(ExlField_ActivityTab.ExchangeGroup); //活动兑换的ID
                            setTypeItem.Init(myList[i].Key, ExchangeGroupID, ChooseTypeCallBack);
                            child.name = "TypeItem1" + i;
                            // Live buttons go into both lists: openBtnList supplies the default
                            // tab, and typeBtnList holds the buttons ChooseTypeCallBack deselects.
                            openBtnList.Add(setTypeItem);
                            typeBtnList.Add(setTypeItem);
                        }
                    }
                }
            }
        }

        // Pads the column to five buttons with blank placeholders that ignore clicks.
        // typeBtnList.Count does not change inside this loop, so 3 live tabs lead to 2 blanks. If
        // no tab qualified at all, nothing is padded; if tabs qualified but none is inside its
        // time window, five blanks appear.
        if (typeList.Count > 0 && typeBtnList.Count < 5)
        {
            for (int i = 0; i < 5 - typeBtnList.Count; i++)
            {
                var child = NGUITools.AddChild(MoreTypeTable.gameObject, prefab);
                if (child != null)
                {
                    var setTypeItem = child.GetComponent<OnClickTypeItem>();
                    if (setTypeItem != null)
                    {
                        setTypeItem.InitNull();
                        child.name = "TypeItem3" + i;
                    }
                }
            }
        }

        MoreTypeTable.Reposition();
        // Cleared so the next rebuild starts empty.
        typeList.Clear();
    }

    /// <summary>
    /// Counts down the open tab's end time once per second, using the row ExchangeLib was last
    /// configured with, normally the open tab's. Once the end has passed, the label keeps its last
    /// value.
    /// </summary>
    void Update()
    {
        ///<summary>
        /// 刷活动剩余时间
        /// </summary>
        if (ExchangeLib == null) return;
        if (Time.realtimeSinceStartup > nextTime)
        {
            nextTime = Time.realtimeSinceStartup + 1.0f;
            int eTime = (int)((ExchangeLib.GetEndTime() - Game.GetServerTimeMilliseconds()) / 1000);
            if (eTime > 0)    //时间大于0
            {
                TabTime.text = eTime.ToDayHourMinuteSecondString();
            }
        }
    }

    /// <summary>
    /// A tab button calls this before highlighting itself. Every button is turned off here, and
    /// OnClickList then turns the clicked one back on, so reversing that order would leave no
    /// button highlighted. A typeId of 0 is ignored.
    /// </summary>
    void ChooseTypeCallBack(int typeId, int ExchangeGroupID)
    {
        if (typeId == 0) return;
        curOpenTypeId = typeId;
        curOpenExchangeGroupID = ExchangeGroupID;
        for (int i = 0; i < typeBtnList.Count; i++)
        {
            int _typeId = typeBtnList[i].CurTypeId;
            typeBtnList[i].ClickSetActive(false);
        }
        ISRefreshScrollView = true;
        RefreshItem();
    }

    /// <summary>
    /// Closes the loading indicator opened by OnClickList and redraws both the consumed-item area
    /// and the exchange list from current data; it is also the handler for both server events.
    /// </summary>
    public void RefreshItem()
    {
        LittleLoading.Close();
        //上 资源
        InitUsedItem(curOpenTypeId);
        //下 兑换
        InitShouldExchangeItem(curOpenExchangeGroupID);
    }

    /// <summary>
    /// InitUsedItem
    /// </summary>
    void InitUsedItem(int typeId)
    {
        // The row is also loaded into ExchangeLib, so Update counts down this tab's end time.
        ExlRow Row = ExlDataMgr.ActivityTab.GetRowById(typeId);
        if (ExchangeLib != null)
        {
            ExchangeLib.UpdateConfig(Row);
        }
        if (Row != null)
        {
            IconPath = Row.GetRowField(ExlField_ActivityTab.SmallIcon).ToString();
            Icon.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null, DownLoaAssetCallback);
            ItemPath.text = ExlDataMgr.GetTranslation(Row.GetRowField(ExlField_ActivityTab.AcquireText).ToString());
            ItemId = (int)Row.GetRowField(ExlField_ActivityTab.ConsumeItemID);
            ExlRow ExlRow = ExlDataMgr.Item.GetRowById(ItemId);
            if (ExlRow != null)
            {
                Name.text = ExlDataMgr.GetTranslation(ExlRow.GetRowField(ExlField_Item.ItemName).ToString());
                QualityBg.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath((int)ExlRow.GetRowField(ExlField_Item.ItemQuality)), true, true, true, true, true, null, null);
            }
        }
        InitItemCount();
    }
    /// <summary>
    /// Shows how many of ItemId the player owns. Item type 66 is counted through CVMgr; other items
    /// scan ItemAllList for the first entry with that id. Items whose type state is set display 1
    /// instead of the stack size.
    /// </summary>
    void InitItemCount()
    {

        //装备是动态id不能在vo列表中找
        if (ExlField_Item.GetItemType(ItemId) == 66)
        {
            OwnCount.text = Game.CVMgr.GetOwnEquipmentNum(ItemId).ToString();
            return;
        }

        foreach (var VARIABLE in Game.ItemsMgr.ItemAllList)
        {
            if (VARIABLE.item_id == ItemId)
            {
                if (ExlField_Item.GetItemTypeState(ItemId))
                {
                    OwnCount.text = "1";
                }
                else
                {
                    OwnCount.text = VARIABLE.num.ToString();
                }

                return;
            }
            OwnCount.text = "0";
        }
    }
    /// <summary>
    /// ClickConsumeItem
    /// </summary>
    public void OnclickConsumeItem()
    {
        // OwnCount.text is parsed back to a number, so every text InitItemCount writes must be
        // numeric.
        Game.ResupplyMgr.ClickItem(ItemId, int.Parse(OwnCount.text), gameObject);
    }

    /// <summary>
    /// InitShouldExchangeItem
    /// </summary>
    void InitShouldExchangeItem(int typeId)
    {
        // Rebuilds the lower list for exchange group typeId, which is an ExchangeGroupID rather
        // than a tab id; each call starts pairing again at slot 0.
        ItemInfoGroupIndex = 0;
        //右侧兑换物品
        priorityShowDic.Clear();
        int CityBaseLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        Dictionary<int, int> BuyNumDic = Game.GetMunitionStoreMgr.GetCommodityEidAndBuyBum();
        Dictionary<int, int> BuyTimeDic = Game.GetMunitionStoreMgr.GetCommodityEidAndTime();
        for (int i = 0; i < ExlDataMgr.ExchangeConfig.GetRowCount(); i++)
        {
            ExlRow _data = ExlDataMgr.ExchangeConfig.GetRowByIndex(i);
            if (_data != null)
            {
                int eid = (int)_data.GetRowField(ExlField_ExchangeConfig.Eid);
                int id = (int)_data.GetRowField(ExlField_ExchangeConfig.ExchangeGroupID);
                int ShowPriority = (int)_data.GetRowField(ExlField_ExchangeConfig.ShowPriority);
                int ShowLevel = _data.GetRowFieldInt(ExlField_ExchangeConfig.ShowLevel);
                // An entry appears only for the open group and only when its ShowLevel does not
                // exceed the CVBase building level. For example, ShowLevel 5 is hidden at level 4
                // and shown at level 5.
                if (id == typeId && ShowLevel <= CityBaseLv)
                {
                    priorityShowDic.Add(eid, ShowPriority);
                }
            }
        }
	    
	    
        List<KeyValuePair<int,int>> myList = new List<KeyValuePair<int, int>>(priorityShowDic);
        myList.Sort(delegate(KeyValuePair<int, int> s1, KeyValuePair<int, int> s2) { return s2.Value.CompareTo(s1.Value); });

        // Every pooled widget is hidden first, and the loop below reactivates only as many as are
        // needed, so leftovers from a longer previous list stay hidden.
        for (int i = 0; i < RewList.Count; i++)
        {
            RewList[i].gameObject.SetActive(false);
        }
        // 旧物品
        for (int i = 0; i < RewItemInfoGroupList.Count; i++)
        {
            RewItemInfoGroupList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < myList.Count; i++)
        {
            ExlRow Row = ExlDataMgr.ExchangeConfig.GetRowById(myList[i].Key);
            if (Row != null)
            {
                int BuyNum = 0;//已购买次数
                if (BuyNumDic.ContainsKey(myList[i].Key))
                    BuyNum = BuyNumDic[myList[i].Key];
                int BuyTime = -1;//限时，后面需要除以 1000
                if (BuyTimeDic.ContainsKey(myList[i].Key))
                    BuyTime = BuyTimeDic[myList[i].Key];
                int SpecialShow = (int)Row.GetRowField(ExlField_ExchangeConfig.SpecialShow);
                // Entries with SpecialShow 0 share ItemInfoGroup objects two at a time. The first
                // takes a fresh group into slot 0, the next fills slot 1 of that same group, and
                // then the index goes back to 0.
                if (SpecialShow == 0)
                {
                    if (ItemInfoGroupIndex == 0)
                    {
                        ItemInfoGroup = GetItemInfoGroupItem();
                        // Names join a prefix, 1000 minus the priority and 1000 plus the position.
                        // For example, priority 30 at position 2 gives ExchangeItem2 followed by
                        // 9701002, so a higher priority gives a smaller middle number.
                        ItemInfoGroup.name = "ExchangeItem2" + (1000 - myList[i].Value) + (1000 + i);
                        SetItemInfoGroupItem(Row, BuyNum, BuyTime);
                        ItemInfoGroupIndex = 1;
                    }
                    else
                    {
                        SetItemInfoGroupItem(Row, BuyNum, BuyTime);
                        ItemInfoGroupIndex = 0;
                    }
                }
                else
                {
                    ExchangeItem item = GetExchangeItem();
                    // Remaining purchases are RestrictNumber minus BuyNum. Entries with no
                    // restriction, with purchases left or with FillUp 1 get prefix 1, and
                    // exhausted ones get prefix 3. For example, RestrictNumber 5, BuyNum 5,
                    // Restrict 1 and FillUp 0 leave 0 purchases, so the prefix is 3.
                    int restrictNumber = (int)Row.GetRowField(ExlField_ExchangeConfig.RestrictNumber) - BuyNum;
                    int Restrict = (int)Row.GetRowField(ExlField_ExchangeConfig.Restrict);
                    int FillUp = (int)Row.GetRowField(ExlField_ExchangeConfig.FillUp);
                    if (Restrict == 0 || restrictNumber > 0 || FillUp == 1)
                    {
                        item.InitRew(Row, curOpenTypeId, BuyNum, BuyTime);
                        item.name = "ExchangeItem1" + (1000 - myList[i].Value) + (1000 + i);
                    }
                    else
                    {
                        item.InitRew(Row, curOpenTypeId, BuyNum, BuyTime);
                        item.name = "ExchangeItem3" + (1000 - myList[i].Value) + (1000 + i);
                    }
                }
            }
        }
        // repositionNow asks the table to lay itself out again on its next update rather than at
        // once.
        ExchangeRewTable.repositionNow = true;
        if (ISRefreshScrollView)
        {
            Sv.RepositionLate();
            ISRefreshScrollView = false;
        }
    }

    /// <summary>
    /// Fills the current slot of the shared ItemInfoGroup with the entry's row, group and purchase
    /// data, then initialises the group with the entry's item id.
    /// </summary>
    private void SetItemInfoGroupItem(ExlRow row, int BuyNum, int BuyTime)
    {
        ItemInfoGroup.Iteminfo[ItemInfoGroupIndex].GroupID = curOpenTypeId;
        int ItemID = (int)row.GetRowField(ExlField_ExchangeConfig.ItemID);
        ItemInfoGroup.Iteminfo[ItemInfoGroupIndex].MunitionsShopRow = row;
        ItemInfoGroup.Iteminfo[ItemInfoGroupIndex].BuyTime = BuyTime;
        ItemInfoGroup.Iteminfo[ItemInfoGroupIndex].BuyNum = BuyNum;
        ItemInfoGroup.InitItemInfo(ItemID, 4, 1);
    }

    /// <summary>
    /// Pool lookup: reuses the first hidden ExchangeItem. Otherwise it creates a new one under the
    /// table and keeps it in RewList for later reuse.
    /// </summary>
    ExchangeItem GetExchangeItem()
    {
        foreach (var VARIABLE in RewList)
        {
            if (VARIABLE != null && !VARIABLE.gameObject.activeSelf)
            {
                VARIABLE.gameObject.SetActive(true);
                return VARIABLE;
            }
        }
        var prefab = GameAssetCache.LoadPrefab("Prefabs/MunitionStore/ExchangeItem", false) as GameObject;
        var child = NGUITools.AddChild(ExchangeRewTable.gameObject, prefab);
        var item = child.GetComponent<ExchangeItem>();
        RewList.Add(item);
        return item;
    }

    /// <summary>
    /// Pools pair widgets the same way as GetExchangeItem, but a reused group is reset before it is
    /// returned.
    /// </summary>
    ItemInfoGroup GetItemInfoGroupItem()
    {
        foreach (var VARIABLE in RewItemInfoGroupList)
        {
            if (VARIABLE != null && !VARIABLE.gameObject.activeSelf)
            {
                VARIABLE.gameObject.SetActive(true);
                VARIABLE.ResetItemInfoGroup();
                return VARIABLE;
            }
        }
        // Prefabs/Items/ItemTwoList
        var prefab = GameAssetCache.LoadPrefab("Prefabs/Items/ItemTwoList", false) as GameObject;
        var child = NGUITools.AddChild(ExchangeRewTable.gameObject, prefab);
        var item = child.GetComponent<ItemInfoGroup>();
        RewItemInfoGroupList.Add(item);
        return item;
    }

    /// <summary>
    /// Shows the open tab's TipsText as a tip at a fixed position; RelaseIcon closes it again.
    /// </summary>
    public void PressIcon()
    {
        ExlRow _row = ExlDataMgr.ActivityTab.GetRowById(curOpenTypeId);
        if (_row != null)
        {
            string msg = ExlDataMgr.GetTranslation(_row.GetRowField(ExlField_ActivityTab.TipsText).ToString());
            DesTipMgr.OnenTip(
                string.Empty,
                msg,
                gameObject,
                new Vector3(-270, 185, 0),
                false,
                true);
        }
    }

    public void RelaseIcon()
    {
        DesTipMgr.CloseTip();
    }
    /// <summary>
    /// Runs when an asset download finishes. The name is compared case-insensitively with both
    /// texture paths, and the matching texture is loaded again with this callback passed along.
    /// </summary>
    void DownLoaAssetCallback(string assetName)
    {

        if (string.IsNullOrEmpty(assetName))
            return;
        assetName = assetName.ToLower();
        // IconPath stays null until a tab's row has loaded, so it is checked before ToLower.
        if (IconPath != null && IconPath.ToLower() == assetName)
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(IconPath, true, true, true, true, true, null,
              DownLoaAssetCallback);
        }
        if (NPCTexPath.ToLower() == assetName)
        {
            NPCTex.mainTexture = GameAssetCache.LoadTexture(NPCTexPath, true, true, true, true, true, null,
              DownLoaAssetCallback);
        }
    }
}

/// <summary>
/// Tab button used by MunitionsShop. A live button stores its tab id and exchange-group id and
/// reports clicks through the callback; a placeholder does nothing when clicked.
/// </summary>
public class OnClickTypeItem : MonoBehaviour
{
    public UILabel TypeNameLab;
    public UISprite ClickStateSpr;

    /// <summary>
    /// Receives the tab id and exchange-group id of the clicked button.
    /// </summary>
    public delegate void OnMoreTypeEvent(int typeId, int ExchangeGroupID);
    private OnMoreTypeEvent OnMoreTypeEventCallBack;
    private int _curTypeId;
    private int ExchangeGroupID;
    public int CurTypeId
    {
        get { return _curTypeId; }
    }
    /// <summary>
    /// True for blank placeholders and for buttons set up with the one-argument Init, so
    /// OnClickList returns early for them.
    /// </summary>
    bool isNull = false;
    public void Init(int TypeId, int exchangeGroupID, OnMoreTypeEvent callBack)
    {
        isNull = false;
        _curTypeId = TypeId;
        ExchangeGroupID = exchangeGroupID;
        OnMoreTypeEventCallBack = callBack;
        GameDebug.Log("  OnClickTypeItem  Init  TypeId :" + TypeId);
        TypeNameLab.text = ExlField_ActivityTab.GetTypeName(TypeId);
        ClickSetActive(false);
        if (ClickStateSpr != null) ClickStateSpr.color = Color.white;
    }

    /// <summary>
    /// Shows a tab's name but leaves the button unclickable, tinted black like a blank placeholder.
    /// </summary>
    public void Init(int TypeId)
    {
        isNull = true;
        _curTypeId = TypeId;
        TypeNameLab.text = ExlField_ActivityTab.GetTypeName(TypeId);
        if (ClickStateSpr != null) ClickStateSpr.color = Color.black;
    }

    public void InitNull()
    {
        isNull = true;
        _curTypeId = 0;
        TypeNameLab.text = string.Empty;
        if (ClickStateSpr != null) ClickStateSpr.color = Color.black;
    }

    /// <summary>
    /// The order of steps matters. The callback runs first, and in MunitionsShop it deselects every
    /// button. This button is then highlighted, a loading indicator opens, and the server is asked
    /// for this tab's exchange data; MunitionsShop.RefreshItem closes the indicator again.
    /// </summary>
    public void OnClickList()
    {
        if (isNull) return;
        if (OnMoreTypeEventCallBack != null)
        {
            OnMoreTypeEventCallBack(_curTypeId, ExchangeGroupID);
        }
        ClickSetActive(true);
        LittleLoading.Open(3f);
        GameSendMsg.C2SExchangeUIOpenNew(_curTypeId);
    }

    /// <summary>
    /// Swaps the sprite and calls ChangeRadioButton with 0 when the button is selected and 1 when
    /// it is not.
    /// </summary>
    public void ClickSetActive(bool isActive)
    {
        if (isActive)
        {
            if (ClickStateSpr != null)
                ClickStateSpr.spriteName = "TY_anniu_caidan1";
            Singleton<Game>.Instance.ChangeRadioButton(0, gameObject, 120);
        }
        else
        {
            if (ClickStateSpr != null)
                ClickStateSpr.spriteName = "TY_anniu_caidan2";
            Singleton<Game>.Instance.ChangeRadioButton(1, gameObject, 120);
        }
    }
}
