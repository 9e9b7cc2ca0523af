/*
 * Window listing speed-up items, built in one of two ways. InitQueueTimeOneKeySpeedUpUI takes a
 * countdown, collects owned items of type 23, sorts them by seconds cut and greedily adds rows
 * until no more fit. InitOneKeyUseUI instead lists given resource notes and sets a resource tip.
 * Rows come from a pool: SetAllFalse hides them and GetFreeItem reactivates or creates them.
 * ClickOkBtn runs the stored action and then closes the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QueueTimeOneKeySpeedUpUI : ComponentBase
{
    public UILabel Title;
    public UILabel Tips;
    public UIScrollView SV;
    public UIGrid ItemParent;
    private List<OneKeyItemInfo> OneKeyItemList = new List<OneKeyItemInfo>();
    private List<QueueTimeOneKeyItem> ItemList = new List<QueueTimeOneKeyItem>();
    private Action UseOneKeyItem;
    private GameObject QueueTimeOneKeyItemPrefab;
    /// <summary>
    /// Seconds still to cover while items are picked; OrialTime keeps the starting countdown so the
    /// tip can show how much the picks save.
    /// </summary>
    private double AllTime;
    private double OrialTime;
    /// <summary>
    /// Set by InitOneItemUse when no item fits, which ends the loop in InitUseItem.
    /// </summary>
    private bool Over;

    public void ClickOkBtn()
    {
        if (this.UseOneKeyItem != null)
        {
            this.UseOneKeyItem();
        }
        this.CloseWindows();
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    /// <summary>
    /// Returns the first inactive pooled row after activating it; otherwise it loads the prefab
    /// once, caches it and adds a new row under the grid.
    /// </summary>
    private QueueTimeOneKeyItem GetFreeItem()
    {
        int count = this.ItemList.Count;
        for (int i = 0; i < count; i++)
        {
            if ((this.ItemList[i] != null) && !this.ItemList[i].gameObject.activeSelf)
            {
                this.ItemList[i].gameObject.SetActive(true);
                return this.ItemList[i];
            }
        }
        if (this.QueueTimeOneKeyItemPrefab == null)
        {
            this.QueueTimeOneKeyItemPrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeOneKeyItem", false, true, true, null) as GameObject;
        }
        GameObject gameObject = NGUITools.AddChild(this.ItemParent.gameObject, this.QueueTimeOneKeyItemPrefab);
        QueueTimeOneKeyItem item = gameObject.GetComponent<QueueTimeOneKeyItem>();
        this.ItemList.Add(item);
        return item;
    }

    /// <summary>
    /// Picks one item per call. Because the list is sorted by CutTime, the loop keeps the last
    /// owned item whose CutTime is strictly below AllTime and stops at the first that is not. It
    /// uses as many of that item as fit, capped by the owned count. After a pick, either the item
    /// runs out or AllTime drops below its CutTime, so each item gets at most one row.
    /// </summary>
    private void InitOneItemUse()
    {
        OneKeyItemInfo item = null;
        foreach (OneKeyItemInfo info in this.OneKeyItemList)
        {
            if (this.AllTime > info.CutTime)
            {
                if (info.OwnCount > 0)
                {
                    item = info;
                }
            }
            else
            {
                break;
            }
        }
        if (item != null)
        {
            // For example, AllTime 3600 with items cutting 300 (own 5), 900 (own 2) and 3600 (own
            // 1): 3600 is not below 3600, so 900 is used twice, leaving 1800. Then 300 is used 5
            // times, leaving 300, and nothing fits, so 3300 seconds are saved.
            int useCount = (int) (this.AllTime / item.CutTime);
            if (useCount > item.OwnCount)
            {
                useCount = item.OwnCount;
            }
            item.OwnCount -= useCount;
            this.AllTime -= item.CutTime * useCount;
            QueueTimeOneKeyItem freeItem = this.GetFreeItem();
            freeItem.InitOneKeyItem(item.ItemId, useCount);
            this.Over = false;
        }
        else
        {
            this.Over = true;
        }
    }

    /// <summary>
    /// Lists the resource notes in reverse order, showing the owned count where GetItemTypeState is
    /// true and the note count otherwise. Type 1, 2 or 3 sets the tip to countdown plus the
    /// player's oil, electric or uranium; any other type clears the tip.
    /// </summary>
    public void InitOneKeyUseUI(List<ResouseNote> resouseNotes, long countdown, Action UseItem, int type = 0)
    {
        this.Title.text = ExlDataMgr.GetText(2001072);
        this.UseOneKeyItem = UseItem;
        this.SetAllFalse();
        for (int i = resouseNotes.Count - 1; i >= 0; i--)
        {
            QueueTimeOneKeyItem freeItem = this.GetFreeItem();
            if (ExlField_Item.GetItemTypeState(resouseNotes[i].ResouseItemID))
            {
                freeItem.InitOneKeyItem(resouseNotes[i].ResouseItemID, Game.ItemsMgr.ItemOwnCount(resouseNotes[i].ResouseItemID));
            }
            else
            {
                freeItem.InitOneKeyItem(resouseNotes[i].ResouseItemID, resouseNotes[i].ResouseCount);
            }
        }
        this.ItemParent.Reposition();
        this.SV.ResetPosition();
        switch (type)
        {
            case 1:
                this.Tips.text = string.Format(ExlDataMgr.GetText(2001289), ExlDataMgr.GetText(10), GameCoinUtil.CoinFormat(countdown + Singleton<Game>.Instance.ClientRoleInfo.oil));
                return;

            case 2:
                this.Tips.text = string.Format(ExlDataMgr.GetText(2001289), ExlDataMgr.GetText(11), GameCoinUtil.CoinFormat(countdown + Singleton<Game>.Instance.ClientRoleInfo.electric));
                return;

            case 3:
                this.Tips.text = string.Format(ExlDataMgr.GetText(2001289), ExlDataMgr.GetText(14), GameCoinUtil.CoinFormat(countdown + Singleton<Game>.Instance.ClientRoleInfo.uranium));
                return;
        }
        this.Tips.text = string.Empty;
    }

    public void InitQueueTimeOneKeySpeedUpUI(double countdown, Action UseItem)
    {
        this.OrialTime = countdown;
        this.AllTime = countdown;
        this.Title.text = ExlDataMgr.GetText(2001072);
        this.UseOneKeyItem = UseItem;
        this.SetAllFalse();
        net_pb.PBItem itemData = null;
        // Rebuilt on each call so the counts match the current inventory.
        if (this.OneKeyItemList.Count > 0)
        {
            this.OneKeyItemList.Clear();
        }
        for (int i = 0; i < Game.ItemsMgr.ItemAllList.Count; i++)
        {
            itemData = Game.ItemsMgr.ItemAllList[i];
            ExlRow itemRow = ExlDataMgr.Item.GetRowById(itemData.item_id);
            // Only item type 23 with a positive count qualifies; Arg1 gives the seconds each
            // item cuts.
            if ((((int) itemRow.GetRowField(ExlField_Item.ItemType)) == 23) && (itemData.num > 0))
            {
                OneKeyItemInfo item = new OneKeyItemInfo();
                item.ItemId = itemData.item_id;
                item.OwnCount = itemData.num;
                item.CutTime = (int) itemRow.GetRowField(ExlField_Item.Arg1);
                this.OneKeyItemList.Add(item);
            }
        }
        // InitOneItemUse relies on this ascending CutTime order to pick the largest item that
        // fits.
        this.OneKeyItemList.Sort(new Comparison<OneKeyItemInfo>(this.SortItem));
        this.InitUseItem();
        // OrialTime minus AllTime is the total time the chosen items cut.
        this.Tips.text = string.Format(ExlDataMgr.GetText(2001071), DateTimeExtend.ToSmartTimeFormatString((int) (this.OrialTime - this.AllTime)));
    }

    private void InitUseItem()
    {
        this.Over = false;
        // Each pass either adds one row or sets Over.
        while (!this.Over)
        {
            this.InitOneItemUse();
        }
        this.ItemParent.Reposition();
        this.SV.ResetPosition();
    }

    private void SetAllFalse()
    {
        int count = this.ItemList.Count;
        for (int i = 0; i < count; i++)
        {
            if ((this.ItemList[i] != null) && this.ItemList[i].gameObject.activeSelf)
            {
                this.ItemList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Orders by CutTime ascending; equal CutTimes compare as 0, and List.Sort does not keep their
    /// order.
    /// </summary>
    private int SortItem(OneKeyItemInfo a, OneKeyItemInfo b)
    {
        if (a.CutTime < b.CutTime)
        {
            return -1;
        }
        if (a.CutTime > b.CutTime)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// One candidate item: the seconds each one cuts, its id, and how many are left to pick;
    /// InitOneItemUse lowers OwnCount as it picks.
    /// </summary>
    public class OneKeyItemInfo
    {
        public int CutTime;
        public int ItemId;
        public int OwnCount;
    }
}
