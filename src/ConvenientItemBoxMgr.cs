/*
 * Filters newly gained items and queues the ids of those that should pop up in the item box,
 * opening the box when it is not on screen. InitConvenientItemBoxMgr checks the Item and Chest
 * tables, the owned count and the queue before enqueueing. ShowConvenientItem builds the
 * ConvenientItemBoxUI once and starts it. The UI takes ids off ItemQueue itself, through
 * Game.ConvenientItemBoxMgr.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConvenientItemBoxMgr
{
    private ConvenientItemBoxUI BoxUI;
    private Queue<int> _ItemQueue = new Queue<int>();

    public Queue<int> ItemQueue
    {
        get
        {
            return _ItemQueue;
        }
        set
        {
            _ItemQueue = value;
        }
    }

    /// <summary>
    /// The item is queued only when itemnum rose above oldcount. For example, 3 over 2 passes,
    /// while 2 over 2 returns.
    /// </summary>
    public void InitConvenientItemBoxMgr(int itemid, int itemnum,int oldcount =0)
    {
        ExlData chesttable = ExlDataMgr.Item;

        ExlRow currrow = chesttable.GetRowById(itemid);
        if (currrow == null)
        {
            return;
        }

        int itemtype = (int)currrow.GetRowField(ExlField_Item.ItemType);
        if (itemtype != 30)
        {
            return;
        }
        int itemuselv = (int)currrow.GetRowField(ExlField_Item.Use_Lv);
        // If the use level is above the CVBase level, the id one lower is retried with count 1.
        // This repeats until a row passes or fails a check.
        if (itemuselv > Game.CityMgr.BuildLevel(BuildingType.CVBase))
        {
            if (itemuselv > 0)
            {
                itemid = itemid - 1;
                InitConvenientItemBoxMgr(itemid, 1);
            }
            return;
        }
        chesttable = ExlDataMgr.Chest;
        currrow = chesttable.GetRowById(itemid);
        if (currrow == null)
        {
            return;
        }
        if ((int)currrow.GetRowField(ExlField_Chest.IfPopup) == 0)
        {
            return;
        }
        int itemnumber = Game.ItemsMgr.ItemOwnCount(itemid);

        // An id already on display is refreshed in place; when none are owned, the box moves on to
        // the next item.
        if (BoxUI != null)
        {
            if (BoxUI.GetCurrentItem() == itemid)
            {
                if (itemnumber == 0)
                {
                    BoxUI.ClickNext();
                }
                else
                {
                    BoxUI.RefreshCount();
                }
                return;
            }
        }

        if (itemnumber == 0 || itemnum == 0)  // or the newitems count is 0
        {
            return;
        }
        if (itemnum <= oldcount)
        {
            return;
        }
        foreach(int id in _ItemQueue)
        {
            if (id == itemid)
            {
                return;
            }
        }
        _ItemQueue.Enqueue(itemid);
        // A box that is already visible reaches the new id through its own ClickNext.
        if (BoxUI == null || !BoxUI.gameObject.activeSelf)
        {
            ShowConvenientItem();
        }
    }
    
    private void ShowConvenientItem()
    {
        if (WorldUIMain.Instance == null || WorldUIMain.Instance.CenterCityUI == null)
        {
            return;
        }
        if (UIGuideMgr.Instance.ISGuideforExit())
        {
            return;
        }
        if (BoxUI == null)
        {
            GameObject objprefab = GameAssetCache.LoadPrefab("Prefabs/ConvenientItemBox/ConvenientItemBoxUI", false, true, true, null) as GameObject;
            GameObject obj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, objprefab);
            BoxUI = obj.GetComponent<ConvenientItemBoxUI>();
        }
        if (BoxUI != null)
        {
            BoxUI.InitConvenientItemBoxUI();
        }        
    }
}
