/*
 * Shows the rewards of one activity content in a grid and reuses pooled item views between calls.
 * Awake loads the item prefab once and takes the grid from ItemParent. Init hides every pooled
 * item, then scans the Egg table. For each row that matches both ids, it fills a free item from
 * GetFreeEggItem, and at the end it repositions the grid. Init relies on Awake having set the
 * prefab and the grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RestSupplyUI : ComponentBase
{
    public GameObject ItemParent;

    public UIGrid ItemParentGrid;

    private GameObject EggItemPre;

    // 存储活动道具实例
    private List<EggItem> itemList = new List<EggItem>();

    void Awake()
    {
        if (EggItemPre == null)
            EggItemPre = (GameObject)(object)GameAssetCache.LoadPrefab("Prefabs/Resupply/EggItem", false, true, true, null);

        // This overwrites any grid assigned in the inspector; if ItemParent has no UIGrid the
        // field becomes null.
        ItemParentGrid = ItemParent.GetComponent<UIGrid>();
    }

    /// <summary> 初始化重开补给页面 eggIdList:已领取的道具Id列表；activityId：活动Id；contentId：活动内容Id </summary>
    public void Init(List<int> eggIdList,int activityId, int contentId)
    {
        // Hiding rather than destroying marks each item as free, so GetFreeEggItem reuses them in
        // list order; items that no row claims stay hidden.
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }

        ExlRow[] rows = ExlDataMgr.Egg.RowList;

        if(rows != null && rows.Length > 0)
        {
            for (int i = 0; i < rows.Length; i++)
            {           
                if (rows[i] == null)
                {
                    continue;
                }

                // int.Parse throws on a field that is not numeric text; the activityId argument is
                // compared with the OrderId column.
                int contentId_Row = int.Parse(rows[i].GetRowField(ExlField_Egg.ContentId).ToString());
                int activityId_Row = int.Parse(rows[i].GetRowField(ExlField_Egg.OrderId).ToString());

                if (contentId_Row == contentId && activityId_Row == activityId)
                {
                    int rowId = int.Parse(rows[i].GetRowField(ExlField_Egg.ID).ToString());
                    int rowItemId = int.Parse(rows[i].GetRowField(ExlField_Egg.ItemId).ToString());
                    int rowNum = int.Parse(rows[i].GetRowField(ExlField_Egg.Quantity).ToString());
                    int rowItemType = int.Parse(rows[i].GetRowField(ExlField_Egg.ItemType).ToString());

                    //已领取的活动道具无法再次领取
                    bool Receive = eggIdList == null ? false : eggIdList.Contains(rowId);

                    //从缓存拿道具prefab实例
                    EggItem item = GetFreeEggItem();
                    if (item != null)
                    {
                        item.InitData(rowItemId,rowNum, rowItemType, Receive);
                    }
                }
            }

        }

        ItemParentGrid.Reposition();
    }

    public void CloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    /// <summary>
    /// 从缓存中获取一个空闲的Item
    /// </summary>
    private EggItem GetFreeEggItem()
    {
        if (itemList == null)
            itemList = new List<EggItem>();
        EggItem item = null;
        // The first hidden item is reused; a new child is created from the prefab under ItemParent
        // only when none is hidden.
        for (int i = 0; i < itemList.Count; i++)
        {
            if (!itemList[i].gameObject.activeSelf)
            {
                item = itemList[i];
                break;
            }
        }
        if (item == null)
        {
            GameObject go = NGUITools.AddChild(ItemParent, EggItemPre);
            item = go.GetComponent<EggItem>();
            if (item != null && !itemList.Contains(item))
            {
                itemList.Add(item);
            }
        }
        // Activating the item marks it as in use, so the next call during the same Init skips it.
        if (item != null && !item.gameObject.activeSelf)
        {
            item.gameObject.SetActive(true);
        }
        return item;
    }

}
