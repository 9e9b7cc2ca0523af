/*
 * Keeps the player's item bag on the client as a full list ordered by each item's table rank, plus
 * six per-group lists rebuilt from it. InitItem loads a whole bag message. ItemUpdate applies one
 * server change: it edits or removes an existing entry, or inserts a new one by rank. Both of
 * ItemUpdate's paths then rebuild the groups through InitItemGroup and tell Game which id changed.
 * InitItem does not rebuild the groups, so InitItemGroup has to follow it. The group lists hold
 * the same PBItem objects as the full list, and C2S_OPEN_ITEM_GROUP clears the new flags in the
 * tab picked by TagIndex.
 */
using System.Collections.Generic;
using System;
using net_pb;

public class ItemMgr
{
    #region 变量
    /// <summary>
    /// Tab chosen in the item view. C2S_OPEN_ITEM_GROUP maps 1 to 5 to the first five groups and 10
    /// to the airdrop list; any other value selects nothing.
    /// </summary>
    public int TagIndex = 0;
    /// <summary>
    /// Scratch item built by ItemUpdate from the message and read again by UpdateItems; it is
    /// replaced on every update.
    /// </summary>
    private PBItem NewItem = null;
    private UpdataItem _updataItem;
    /// <summary>
    /// Kept in ascending rank order by AddItemAllList. The group lists below are derived from it
    /// and rebuilt by InitItemGroup.
    /// </summary>
    private List<PBItem> _ItemAll = new List<PBItem>();//全部道具集合
    private List<PBItem> _SpecialItem = new List<PBItem>();//特殊道具表
    private List<PBItem> _ResourcesItem = new List<PBItem>();//资源道具表
    private List<PBItem> _SpeedUpItem = new List<PBItem>();//加速道具表
    private List<PBItem> _WarItem = new List<PBItem>();//战斗道具表
    private List<PBItem> _TreasuresItem = new List<PBItem>();//宝物碎片表
    private List<PBItem> _AirMaterialItem = new List<PBItem>();//空投物资表
    #endregion

    #region 属性

    public List<PBItem> ItemAllList
    {
        set
        {
            _ItemAll = value;
        }
        get
        {
            return _ItemAll;
        }
    }

    /// <summary>
    /// 判断玩家有没有此道具
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public bool ContainsItemById(int itemId)
    {
        // Ids of zero or below never match, so the scan is skipped for them, and null entries are
        // passed over.
        if (itemId <= 0)
            return false;
        foreach (var item in ItemAllList)
        {
            if (item == null)
                continue;

            if (item.item_id == itemId)
                return true;
        }

        return false;
    }

    /// <summary>
    /// 获取道具数量
    /// </summary>
    /// <param name="ItemId"></param>
    /// <returns></returns>
    public int ItemOwnCount(int ItemId)
    {
        // Returns the count of the first entry with this id, or 0 when the player has none.
        foreach (var Item in ItemAllList)
        {
            if (Item.item_id == ItemId)
            {
                return Item.num;
            }
        }
        return 0;
    }

    #endregion

    #region 收到服务器更新道具
    /// <summary>
    ///收到服务器更新道具
    /// </summary>
    /// <param name="itemUpdate"></param>

    public void ItemUpdate(S2CItemUpdate itemUpdate)
    {
        bool IsInItemAllList = false;

        // A fresh PBItem is filled from the message so that a new id can be inserted as its own
        // object; for a known id only its values are copied across.
        NewItem = new net_pb.PBItem();
        NewItem.item_id = itemUpdate.item_id;
        NewItem.num = itemUpdate.num;
        NewItem.destroy_time = itemUpdate.destroy_time;

        NewItem.is_new = itemUpdate.is_new;
        #region 道具列表操作
        // An id already in the bag goes to UpdateItems, which edits or removes it and also does
        // the group rebuild and notification, so the method returns at once.
        foreach (PBItem ItemOne in ItemAllList)
        {
            if (ItemOne.item_id == NewItem.item_id)
            {
                IsInItemAllList = true;
                UpdateItems(ItemOne, NewItem);
                return;
            }
        }
        if (!IsInItemAllList)
        {
            // For an unknown id, the item is inserted at its rank position and the groups are
            // rebuilt before Game is told, so listeners reading the group lists already see it.
            AddItemAllList(NewItem);
            InitItemGroup();
            Game.S2CItemUpdate(NewItem.item_id);

        }
        #endregion
    }
    /// <summary>
    /// 更新道具列表
    /// </summary>
    /// <param name="item"></param>
    private void AddItemAllList(PBItem item)
    {
        if (item == null)
            return;

        // Inserts before the first entry whose table rank is strictly higher, so equal ranks keep
        // arrival order. Example: with existing ranks 1, 3, 3, 5, a new rank-3 item lands at index
        // 3, just before the 5. A rank above all others is appended.
        int rank = ExlField_Item.GetRankById(item.item_id);
        PBItem p = null;

        for (int i = 0; i < ItemAllList.Count; i++)
        {
            p = ItemAllList[i];
            if (p == null)
                continue;

            int prank = ExlField_Item.GetRankById(p.item_id);
            if (prank > rank)
            {
                ItemAllList.Insert(i, item);
                return;
            }
        }
        ItemAllList.Add(item);
    }
    private void UpdateItems(PBItem itemOne, PBItem newItem)
    {
        // A count of zero or below removes the entry. Otherwise the existing object is edited in
        // place, and since the group lists hold that same object they see the new values even
        // before the rebuild.
        if (NewItem.num <= 0)
        {
            ItemAllList.Remove(itemOne); //如果下发道具数目为0  则从集合中remove该道具        
        }
        else
        {
            itemOne.destroy_time = newItem.destroy_time;
            itemOne.num = newItem.num;
            itemOne.is_new = newItem.is_new;
        }
        InitItemGroup();
        Game.S2CItemUpdate(NewItem.item_id);
    }

    /// <summary>
    /// 清空道具列表
    /// </summary>
    public void ClearItemAllList()
    {
        // Only the full list is emptied; the group lists keep their entries until InitItemGroup
        // runs again.
        if (ItemAllList.Count != 0)
        {
            ItemAllList.Clear();
        }
    }

    /// <summary>
    /// 初始化道具列表
    /// </summary>
    /// <param name="allBags"></param>
    public void InitItem(PBAllBags allBags)
    {
        // Each item goes through the rank-ordered insert and is added to whatever the list already
        // holds. The group lists are not rebuilt here, so InitItemGroup must be called afterwards.
        foreach (var item in allBags.items)
        {
            AddItemAllList(item);
        }
    }

    /// <summary>
    /// 初始化道具组
    /// </summary>
    public void InitItemGroup()
    {
        #region 初始化道具组

        // All six group lists are emptied first so that a rebuild never doubles entries.
        if (SpecialItem.Count != 0)
        {
            SpecialItem.Clear();
        }
        if (ResourcesItem.Count != 0)
        {
            ResourcesItem.Clear();
        }
        if (SpeedUpItem.Count != 0)
        {
            SpeedUpItem.Clear();
        }
        if (WarItem.Count != 0)
        {
            WarItem.Clear();
        }
        if (TreasuresItem.Count != 0)
        {
            TreasuresItem.Clear();
        }
        if (AirMaterialItem.Count != 0)
        {
            AirMaterialItem.Clear();
        }
        // Walking the rank-ordered full list keeps each group in rank order too. Items with no
        // table row, or with an ItemGroup value other than 1 to 5 or 7, stay only in the full
        // list.
        foreach (var itemOne in ItemAllList)
        {
            ExlRow row = ExlDataMgr.Item.GetRowById(itemOne.item_id);
            if (row != null)
            {
                int ItemGroup = (int)row.GetRowField(ExlField_Item.ItemGroup);
                if (ItemGroup == 1)
                {
                    SpecialItem.Add(itemOne);
                }
                else if (ItemGroup == 2)
                {
                    ResourcesItem.Add(itemOne);
                }
                else if (ItemGroup == 3)
                {
                    SpeedUpItem.Add(itemOne);
                }
                else if (ItemGroup == 4)
                {
                    WarItem.Add(itemOne);
                }
                else if (ItemGroup == 5)
                {
                    TreasuresItem.Add(itemOne);
                }
                else if (ItemGroup == 7)
                {
                    AirMaterialItem.Add(itemOne);
                }
            }
        }
        GameDebug.Log("ItemAllList:" + ItemAllList.Count);
        GameDebug.Log("SpecialItem:" + SpecialItem.Count);
        GameDebug.Log("ResourcesItem:" + ResourcesItem.Count);
        GameDebug.Log("SpeedUpItem:" + SpeedUpItem.Count);
        GameDebug.Log("WarItem:" + WarItem.Count);
        GameDebug.Log("TreasuresItem:" + TreasuresItem.Count);
        GameDebug.Log("AirMaterialItem" + AirMaterialItem.Count);
        #endregion
    }
    #endregion
    #region 道具领取界面相关
    /// <summary>
    ///  获得当前类型道具列表
    /// </summary>

    public List<PBItem> SpecialItem
    {
        get
        {
            return _SpecialItem;
        }
        set
        {
            _SpecialItem = value;
        }
    }

    public List<PBItem> ResourcesItem
    {
        get
        {
            return _ResourcesItem;
        }
        set
        {
            _ResourcesItem = value;
        }
    }

    public List<PBItem> SpeedUpItem
    {
        get
        {
            return _SpeedUpItem;
        }
        set
        {
            _SpeedUpItem = value;
        }
    }

    public List<PBItem> WarItem
    {
        get
        {
            return _WarItem;
        }
        set
        {
            _WarItem = value;
        }
    }

    public List<PBItem> TreasuresItem
    {
        get
        {
            return _TreasuresItem;
        }
        set
        {
            _TreasuresItem = value;
        }
    }

    public List<PBItem> AirMaterialItem
    {
        get
        {
            return _AirMaterialItem;
        }
        set
        {
            _AirMaterialItem = value;
        }
    }

    /// <summary>
    /// 处理UpdataItem组件
    /// </summary>
    public UpdataItem UpdataItem
    {
        set
        {
            _updataItem = value;
        }
        get
        {
            return _updataItem;
        }
    }
    /// <summary>
    /// 打开道具
    /// </summary>
    public void C2S_OPEN_ITEM_GROUP()
    {
        List<PBItem> ListTemp = null;
        // Reads the tab and lists from the shared Game.ItemsMgr rather than this instance. A
        // TagIndex outside 1 to 5 and 10 leaves ListTemp null, and nothing is sent.
        if (Game.ItemsMgr.TagIndex == 1)
        {
            ListTemp = Game.ItemsMgr.SpecialItem;
        }
        if (Game.ItemsMgr.TagIndex == 2)
        {
            ListTemp = Game.ItemsMgr.ResourcesItem;
        }
        if (Game.ItemsMgr.TagIndex == 3)
        {
            ListTemp = Game.ItemsMgr.SpeedUpItem;
        }
        if (Game.ItemsMgr.TagIndex == 4)
        {
            ListTemp = Game.ItemsMgr.WarItem;
        }
        if (Game.ItemsMgr.TagIndex == 5)
        {
            ListTemp = Game.ItemsMgr.TreasuresItem;
        }
        if (Game.ItemsMgr.TagIndex == 10)
        {
            ListTemp = Game.ItemsMgr.AirMaterialItem;
        }
        bool ifHaveNew = false;
        if (ListTemp != null)
        {
            // Each new item in the tab has its flag cleared and is reported to Game one by one. A
            // single open message for the whole tab goes to the server only when at least one flag
            // was cleared.
            ListTemp.ForEach(item =>
            {
                if (item.is_new)
                {
                    item.is_new = false;
                    Game.C2CItemUpdate(item.item_id);
                    ifHaveNew = true;
                }
            });
        }
        if (ifHaveNew)
        {
            GameSendMsg.C2S_OPEN_ITEM_GROUP(Game.ItemsMgr.TagIndex);
        }
    }
    #endregion


    /// <summary>
    /// 道具盒是否拥有道具
    /// </summary>
    /// <param name="boxId"></param>
    /// <returns></returns>
    public bool ContainsItemByBoxId(int boxId)
    {
        if (boxId <= 0)
            return false;

        ExlRow row = ExlDataMgr.ItemBox.GetRowById(boxId);

        if (row == null)
            return false;

        // TypeOrID holds a comma-separated id list, and empty, "0" or "-1" mean the box lists no
        // items. A non-numeric entry makes int.Parse throw.
        string typeOrId = row.GetRowField(ExlField_ItemBox.TypeOrID).ToString();

        if (string.IsNullOrEmpty(typeOrId) || typeOrId == "0" || typeOrId == "-1")
            return false;

        string[] itemArr = typeOrId.Split(',');

        // Only BoxRule 1 can produce a match; with any other rule the loops run but the result is
        // false. Example: TypeOrID "1001,1002" with rule 1, while the bag holds 1002, gives true.
        int rule = (int)row.GetRowField(ExlField_ItemBox.BoxRule);
        for (int i = 0; i < itemArr.Length; i++)
        {
            int id = int.Parse(itemArr[i]);
            if (id < 1)
                continue;

            for (int n = 0; n < ItemAllList.Count; n++)
            {
                if (rule == 1 && ItemAllList[n].item_id == id)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
