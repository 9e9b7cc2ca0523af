/*
 * Shows a scrollable grid of equipment for one slot, five cells per row, and marks which item is
 * fitted. InitAllEquip stores the fitted item, the slot and the product ID, and rebuilds Children
 * with the fitted item first and the other same-slot items from Game.CVMgr.RoleItemCVEquipList
 * after it. It then hides every row and gives the wrap-content helper a row count. The helper
 * calls UpdateItem for each visible row to fill its cells. While the object is active, install and
 * uninstall events from Game refresh the fitted marks. LeftClick and RightClick step a detail
 * panel through the same Children order.
 */
using net_pb;
using UnityEngine;
using System.Collections.Generic;

public class EquipmentInfoList : ComponentBase
{
    /// <summary>
    /// Loaded in Awake; GetFreeList instantiates it when no inactive cell is left to reuse.
    /// </summary>
    GameObject ItemListPrefab;
    public GameObject ItemParents;
    public UILabel Title;
    UITable ItemParent_Tab;
    /// <summary>
    /// Item ID of the fitted equipment. 0 means nothing is fitted, and every fitted check treats 0
    /// as no match.
    /// </summary>
    int curEquip;
    EquipmentOfType equipPlace;
    [HideInInspector]
    public int curACproductID;
    public UIScrollView InfoListParentScro;
    /// <summary>
    /// Position in Children last chosen by LeftClick or RightClick; it can hold -1 or
    /// Children.Count after a step past either end.
    /// </summary>
    int curIndex;
    /// <summary>
    /// Scratch flag shared by UpdateItem and the click handlers, and rewritten before each use.
    /// </summary>
    bool isDress;

    [HideInInspector]
    public List<EquipmentItem_Adjust> EquipmentList = new List<EquipmentItem_Adjust>();
    /// <summary>
    /// Maps display position to item ID. Keys run 0, 1, 2… with no gaps, so UpdateItem and the
    /// click handlers can index it by position directly.
    /// </summary>
    Dictionary<int, int> Children = new Dictionary<int, int>();   //装备
    public GameObject ListTable;

    /// <summary>
    /// Passed unchanged to every cell's InitEquip.
    /// </summary>
    ButtonMakeState buttonMakeState = ButtonMakeState.Equip;                //初始装备为装备按钮

    UIWrapContent wrapcontent;
    UIWrapContentHelper WrapContentHelper;
    int RowCount;
    /// <summary>
    /// UpdateItem turns row r and cell c into position r * RowLength + c, so positions line up only
    /// when each row template holds this many cells.
    /// </summary>
    int RowLength = 5;

    void Awake()
    {
        ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Equipment/EquipmentItem_Adjust", false, true, true);
        ItemParent_Tab = ItemParents.GetComponent<UITable>();

        // Unsubscribed in OnDestroy so Game's events no longer call into a destroyed component.
        Singleton<Game>.Instance.onCVEquipInstallEvent += CVEquipInstall;
        Singleton<Game>.Instance.onCVEquipUninstallEvent += CVEquipUninstall;

        if (wrapcontent == null)
        {
            wrapcontent = this.ListTable.GetComponent<UIWrapContent>();
        }
        // The helper wraps the UIWrapContent and raises OnRenderEvent, handled by UpdateItem,
        // whenever a row needs filling.
        WrapContentHelper = UIWrapContentHelper.Create(wrapcontent);
        WrapContentHelper.OnRenderEvent += UpdateItem;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.onCVEquipInstallEvent -= CVEquipInstall;
        Singleton<Game>.Instance.onCVEquipUninstallEvent -= CVEquipUninstall;
    }

    void OnEnable()
    {

    }

    void OnDisable()
    {
        // Resets the scroll so the next opening starts from the first row.
        WrapContentHelper.ResetScroll();
    }


    public void CVEquipInstall(PBRoleAircraftCVEquip info)
    {
        // Events that arrive while the window is hidden are ignored; the next InitAllEquip
        // rebuilds the state from its arguments.
        if (!gameObject.activeSelf)
            return;

        LittleLoading.Close();

        curEquip = info.itemId;
        // Re-marks the cells by comparing each cell's ItemId with the new curEquip.
        SetDressState();
    }

    public void CVEquipUninstall(PBRoleAircraftCVEquip info)
    {
        if (!gameObject.activeSelf)
            return;

        LittleLoading.Close();
        // With curEquip at 0, later renders and clicks mark nothing as fitted.
        curEquip = 0;

        for (int i = 0; i < EquipmentList.Count; i++)
        {
            if (EquipmentList[i] != null)
            {
                EquipmentList[i].SetDressState(false);
            }
        }
    }


    /// <summary>
    /// Must run before any row renders, because UpdateItem reads Children, curEquip and
    /// buttonMakeState. It also publishes the product ID to Game.CVMgr.CurCVEquipmentProductID.
    /// </summary>
    public void InitAllEquip(int itemId, EquipmentOfType place, int curACid)
    {
        curEquip = itemId;
        equipPlace = place;
        curACproductID = curACid;
        Game.CVMgr.CurCVEquipmentProductID = curACid;
        InitTitleName();

        // Children must be rebuilt before the row count below is computed from it.
        GetAllEquipmentInfoList();

        // Hides every row object so that rows the helper does not refill show no leftover cells.
        for (int i = 0; i < ListTable.transform.childCount; i++)
        {
            ListTable.transform.GetChild(i).gameObject.SetActive(false);
        }

        WrapContentHelper.ResetScroll();

        // Ceiling division. For example, 12 items give 12 / 5 + 1 = 3 rows, 10 items give 2 rows,
        // and 0 items give 0 rows.
        RowCount = Children.Count % RowLength == 0 ? Children.Count / RowLength : Children.Count / RowLength + 1;

        WrapContentHelper.Refresh(RowCount, 1, 1, false, false);

        InfoListParentScro.disableDragIfFits = true;
        InfoListParentScro.RepositionLate();
    }


    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="go"></param>
    /// <param name="realIndex">行</param>
    void UpdateItem(GameObject go, int realIndex)
    {
        // Abs turns a negative realIndex into a positive row number.
        int row = Mathf.Abs(realIndex);
        int colCount = go.transform.childCount;         //一行的列数

        int tempindex = 0;
        for (int j = 0; j < colCount; j++)
        {
            EquipmentItem_Adjust li = go.transform.GetChild(j).GetComponent<EquipmentItem_Adjust>();

            if (li != null)
            {
                // For example, the third cell of row 2 maps to position 2 * 5 + 2 = 12.
                int ItemCount = row * RowLength + tempindex;

                // Cells past the end are hidden. With 12 items, row 2 shows positions 10 and 11
                // and hides its last three cells.
                li.gameObject.SetActive(ItemCount < Children.Count);

                if (ItemCount < Children.Count)
                {
                    if (curEquip == Children[ItemCount] && curEquip != 0)
                    {
                        isDress = true;
                    }
                    else
                    {
                        isDress = false;
                    }

                    // The final item in Children gets true as the last-item flag; every other item
                    // gets false.
                    if (ItemCount == Children.Count - 1)
                    {
                        li.InitEquip(Children[ItemCount], ItemCount, isDress, new ClickLeftEquipTab(LeftClick), new ClickRightEquipTab(RightClick), new ClickBtn(SetChooseEquipment), true, buttonMakeState);
                    }
                    else
                    {
                        li.InitEquip(Children[ItemCount], ItemCount, isDress, new ClickLeftEquipTab(LeftClick), new ClickRightEquipTab(RightClick), new ClickBtn(SetChooseEquipment),false, buttonMakeState);
                    }
                }

                tempindex++;

                // Added so SetDressState and the uninstall handler can reach cells created by the
                // wrap content.
                EquipmentList.Add(li);

                SetDressState();
            }

        }
    }


    /// <summary>
    /// 获取（领域下其余）装备信息
    /// </summary>
    void GetAllEquipmentInfoList()
    {
        // Keys restart at 0 on every rebuild, so the Add calls below cannot hit a duplicate key.
        if (Children != null && Children.Count > 0)
            Children.Clear();

        int tempIndex = 0;
        // The fitted item takes position 0 only when curEquip is positive.
        if (curEquip > 0)
        {
            Children.Add(tempIndex, curEquip);
            tempIndex++;
        }

        for (int i = 0; i < Game.CVMgr.RoleItemCVEquipList.Count; i++)
        {
            // Items whose slot from ExlField_CVEquipment differs from equipPlace are left out.
            if (ExlField_CVEquipment.GetPlaceById(Game.CVMgr.RoleItemCVEquipList[i].itemId) != (int)equipPlace)
                continue;
            // The fitted item is skipped here because it already holds position 0. For example,
            // with curEquip 7 and same-slot items 7 and 9, Children becomes {0:7, 1:9}.
            if (curEquip == Game.CVMgr.RoleItemCVEquipList[i].itemId)
                continue;

            Children.Add(tempIndex, Game.CVMgr.RoleItemCVEquipList[i].itemId);
            tempIndex++;
        }
    }


    /// <summary>
    /// 初始化标题
    /// </summary>
    void InitTitleName()
    {
        // Each slot reads its title from ExlDataMgr text; any slot not listed gets an empty title.
        switch (equipPlace)
        {
            case EquipmentOfType.Guided:
                Title.text = ExlDataMgr.GetText(2000676);//制导
                break;
            case EquipmentOfType.Phalanx:
                Title.text = ExlDataMgr.GetText(2000680);//方阵
                break;
            case EquipmentOfType.Fish:
                Title.text = ExlDataMgr.GetText(2000678);//鱼雷
                break;
            case EquipmentOfType.Ejector:
                Title.text = ExlDataMgr.GetText(2000679);//弹射
                break;
            case EquipmentOfType.Facility:
                Title.text = ExlDataMgr.GetText(2000677);//飞行甲板
                break;
            case EquipmentOfType.Radar:
                Title.text = ExlDataMgr.GetText(2000681);//雷达
                break;
            default:
                Title.text = string.Empty;
                break;
        }
    }


    /// <summary>
    /// 重置All显示
    /// </summary>
    void HideAll()
    {
        if (EquipmentList.Count > 0)
        {
            for (int i = 0; i < EquipmentList.Count; i++)
            {
                if (EquipmentList[i].gameObject.activeSelf)
                    EquipmentList[i].gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Reuses and reactivates the first non-null inactive cell. When none is left, it instantiates
    /// the prefab under ItemParents and adds it to EquipmentList. Either way the returned cell is
    /// active.
    /// </summary>
    public EquipmentItem_Adjust GetFreeList()
    {
        for (int i = 0; i < EquipmentList.Count; i++)
        {
            if (EquipmentList[i] != null && !EquipmentList[i].gameObject.activeSelf)
            {
                EquipmentList[i].gameObject.SetActive(true);

                return EquipmentList[i];
            }
        }

        GameObject newItemGO = NGUITools.AddChild(ItemParents, ItemListPrefab);
        EquipmentItem_Adjust newItem = newItemGO.GetComponent<EquipmentItem_Adjust>();
        newItem = newItemGO.GetComponent<EquipmentItem_Adjust>();
        EquipmentList.Add(newItem);

        return newItem;
    }


    /// <summary>
    /// 设置装备状态
    /// </summary>
    void SetDressState()
    {
        // When curEquip is 0, every cell is cleared; otherwise only the cells whose ItemId equals
        // curEquip are marked fitted.
        for (int i = 0; i < EquipmentList.Count; i++)
        {
            if (curEquip == 0)
            {
                EquipmentList[i].SetDressState(false);
            }
            else if(EquipmentList[i] != null && EquipmentList[i].ItemId == curEquip)
            {
                EquipmentList[i].SetDressState(true);
            }
            else
            {
                EquipmentList[i].SetDressState(false);
            }
        }

    }
  
    public void OnClickCloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
   void SetChooseEquipment(int equipInfoID)
    {
        
    }




    /// <summary>
    /// Shows the item before index. For example, index 3 shows position 2, and index 0 sets
    /// curIndex to -1 and returns without touching the panel.
    /// </summary>
    public void LeftClick(int index, GameObject obj)
    {
        curIndex = index - 1;
        if (curIndex < 0)
        {
            return;
        }

        if (curEquip == Children[curIndex] && curEquip != 0)
        {
            isDress = true;
        }
        else
        {
            isDress = false;
        }
        // isDress is updated even when obj is null; only the panel refresh is skipped.
        if (obj == null)
        {
            return;
        }

        // The flag is true only when the new position is the last item in Children.
        if (curIndex == Children.Count - 1)
        {
            obj.GetComponent<EquipmentDetailsOperation_unload>().InitAllEquip(Children[curIndex], curIndex, isDress, new ClickLeftEquipTab(LeftClick), new ClickRightEquipTab(RightClick), true);
        }
        else
        {
            obj.GetComponent<EquipmentDetailsOperation_unload>().InitAllEquip(Children[curIndex], curIndex, isDress, new ClickLeftEquipTab(LeftClick), new ClickRightEquipTab(RightClick),false);
        }
    }

    /// <summary>
    /// Shows the item after index. For example, with 4 items, index 3 gives 4, which is not below
    /// Children.Count, so the method returns without a refresh.
    /// </summary>
    public void RightClick(int index, GameObject obj)
    {
        curIndex = index + 1;
        if (curIndex >= Children.Count)
        {
            return;
        }
        if (curEquip == Children[curIndex] && curEquip != 0)
        {
            isDress = true;
        }
        else
        {
            isDress = false;
        }

        if (obj == null)
        {
            return;
        }

        if (curIndex == Children.Count - 1)
        {
            obj.GetComponent<EquipmentDetailsOperation_unload>().InitAllEquip(Children[curIndex], curIndex, isDress, new ClickLeftEquipTab(LeftClick), new ClickRightEquipTab(RightClick), true);
        }
        else
        {
            obj.GetComponent<EquipmentDetailsOperation_unload>().InitAllEquip(Children[curIndex], curIndex, isDress, new ClickLeftEquipTab(LeftClick), new ClickRightEquipTab(RightClick), false);
        }
    }
}
