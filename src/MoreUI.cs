/*
 * Builds the grid of function buttons for the More window from the More table. Awake sets the
 * title and fills the static cityBuildingDict from the Building table. Start then runs InitItem,
 * which filters rows through IfShowRedeemCode and the ShowType column and orders them by the Sort
 * column. It then lays them out RowLength per row, taking each item from the front of the sorted
 * list. Cell positions come from the shared x/y cursor in SetPostion, and row names come from the
 * index counter in SetRowName.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class MoreItem
{
    public int ID;
    public ExlRow Row;
}

public class MoreUI : ComponentBase
{
    public int RowLength = 4;
    public UITable table;
    /// <summary>
    /// Cursor for the next cell in a row. InitItem resets it to -234, 20 at each row and SetPostion
    /// adds 156 per cell, so a 4-wide row puts cells at x = -234, -78, 78 and 234.
    /// </summary>
    private int x = -234, y = 20;
    /// <summary>
    /// Row-name suffix that starts at 10 and is never reset, so the rows are named row10, row11 and
    /// so on.
    /// </summary>
    private int index = 10;
    public UIScrollView PanelScrollView;
    #region 建筑顺序表
    /// <summary>
    /// Static, so every Awake replaces it for all readers. It maps building id to prefab path, only
    /// for rows whose Prefabs field is non-empty.
    /// </summary>
    public static Dictionary<BuildingType, string> cityBuildingDict;

    #endregion
    void Awake()
    {
        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(3300), 0, false);
        cityBuildingDict = new Dictionary<BuildingType, string>();
        int buildingRow = ExlDataMgr.Building.GetRowCount();
        int ID;
        string pre;
        for (int i = 0; i < buildingRow; i++)
        {
            ExlRow item = ExlDataMgr.Building.GetRowByIndex(i);
            ID = int.Parse(item.GetRowField(ExlField_Building.BuildingID).ToString());
            pre = (string)item.GetRowField(ExlField_Building.Prefabs);
            // Dictionary.Add throws on a repeated BuildingID, so the Building table must hold
            // unique ids.
            if (!string.IsNullOrEmpty(pre))
                cityBuildingDict.Add((BuildingType)ID, pre);
        }
    }


    void Start()
    {
        InitItem();
    }

    void OnEnable()
    {
        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(3300), 0, false);
    }

    private void InitItem()
    {
        GameObject rowLine = GameAssetCache.LoadPrefab("Prefabs/More/MoreRowLine") as GameObject;
        GameObject itemPre = GameAssetCache.LoadPrefab("Prefabs/More/FunctionItem") as GameObject;
        GameObject rowGo;
        List<ExlRow> showRows=new List<ExlRow>();

        int showType = 1;//0审核服1正式服

        showType = 2;//更正为2

        GameDebug.Log("============== MoreUI  ShowType==========="+showType);
        for (int i = 0; i < ExlDataMgr.More.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.More.GetRowByIndex(i);

            if (row != null)
            {
                //增加兑换码条件限制
                bool isShow = IfShowRedeemCode(row);
                if (isShow)
                {
                    // Rows with ShowType 1 are always kept; any other value must equal showType,
                    // which is 2 here.
                    if ((int)row.GetRowField(ExlField_More.ShowType) == 1 || (int)row.GetRowField(ExlField_More.ShowType) == showType)
                    {
                        showRows.Add(ExlDataMgr.More.GetRowByIndex(i));
                    }
                }
            }


        }


        List<ExlRow> sortrows = new List<ExlRow>();
        sortrows = SortBySortID(showRows);

        
        int comPlatform = sortrows.Count;
        // In audit service the count is reduced by two for the row-count check below, and each
        // cell skips up to four leading rows with ids 19, 20, 10 or 18.
        bool reviewService = Singleton<Game>.Instance.IfInAuditService();
        if (reviewService)
        {
            comPlatform -=2;
        }


        // Rows are sortrows.Count divided by RowLength, plus one when comPlatform is not a
        // multiple of it. For example, 10 items outside audit: 10 % 4 = 2, giving 10 / 4 + 1 = 3
        // rows. In audit with 10 items, comPlatform 8 gives 8 % 4 = 0, so 10 / 4 = 2 rows.
        int rowCount = comPlatform % RowLength == 0 ? sortrows.Count / RowLength : sortrows.Count / RowLength + 1;
        GameObject dbRow = null;
        // Each row object is created even when the list is already empty; its remaining cells are
        // simply not filled.
        for (int i = 0; i < rowCount; i++)
        {
            rowGo = NGUITools.AddChild(table.gameObject, rowLine);
            dbRow = rowGo;
            SetRowName(rowGo);
            x = -234;
            y = 20;
            for (int j = 0; j < RowLength; j++)
            {

                if (sortrows.Count != 0 && sortrows[0] != null)
                {
                    #region 隐藏不维护功能
                    // Skips up to four leading entries with ids 19, 20, 10 or 18, re-checking the
                    // list after each removal; once it is empty the build stops and goes on to
                    // schedule RefreshTable.
                    if (reviewService)
                    {
                        int  id = (int)sortrows[0].GetRowField(ExlField_More.ID);
                        if (id == 19 || id == 20 || id == 10 || id == 18)
                        {
                            sortrows.RemoveAt(0);
                        }
                        if (sortrows.Count == 0 || sortrows[0] == null)
                            goto layout;
                        id = (int)sortrows[0].GetRowField(ExlField_More.ID);
                        if (id == 19 || id == 20 || id == 10 || id == 18)
                        {
                            sortrows.RemoveAt(0);
                        }
                        if (sortrows.Count == 0 || sortrows[0] == null)
                            goto layout;
                        id = (int)sortrows[0].GetRowField(ExlField_More.ID);
                        if (id == 19 || id == 20 || id == 10 || id == 18)
                        {
                            sortrows.RemoveAt(0);
                        }
                        if (sortrows.Count == 0 || sortrows[0] == null)
                            goto layout;
                        id = (int)sortrows[0].GetRowField(ExlField_More.ID);
                        if (id == 19 || id == 20 || id == 10 || id == 18)
                        {
                            sortrows.RemoveAt(0);
                        }
                        if (sortrows.Count == 0 || sortrows[0] == null)
                            goto layout;
                    }

                    #endregion
                    // On client channel 4, a leading row with ID 16 is dropped before any cell is
                    // created for it.
                    if (GamePlayerConfig.ClientChannel == 4)
                    {
                        int id = (int)sortrows[0].GetRowField(ExlField_More.ID);
                        if (id == 16)
                        {
                            sortrows.RemoveAt(0);
                        }
                        if (sortrows.Count == 0 || sortrows[0] == null)
                            goto layout;
                    }
                    // The cell object is created before the hidden check, so the x cursor advances
                    // even for a hidden item.
                    SetItemValue setitem = SetPostion(NGUITools.AddChild(dbRow, itemPre)).GetComponent<SetItemValue>();
                    bool isHidden = false;
                    // This check is true only if another ID 16 row follows the one just removed;
                    // that cell is then created but left uninitialised.
                    if (GamePlayerConfig.ClientChannel == 4)
                    {
                        if (sortrows[0] != null)
                        {
                            int id = (int) sortrows[0].GetRowField(ExlField_More.ID);
                            if (id == 16)
                            {
                                isHidden = true;
                            }
                        }
                    }

                    if (!isHidden)
                    {
                        setitem.Init(sortrows[0]);
                    }
                    // Removing the consumed row keeps sortrows[0] as the next item to place.
                    sortrows.RemoveAt(0);
                }
            }
        }
        // Every path, including each goto, ends here. Invoke looks RefreshTable up by its name, so
        // renaming that method breaks the delayed refresh.
        layout: Invoke("RefreshTable", 0.2f);
    }

    /// <summary>
    /// 判断当前是否显示兑换码按钮
    /// </summary>
    /// <param name="row"></param>
    /// <returns></returns>
    private bool IfShowRedeemCode(ExlRow row)
    {
        // For ID 17, the first four digits of the role id are read as a channel id, and the row is
        // hidden when they equal 1000. For example, role id 100012345 gives 1000 and returns
        // false. A role id with fewer than four digits makes Substring throw.
        if ((int) row.GetRowField(ExlField_More.ID) == 17)
        {
            long role_id = Game.Instance.ClientRoleInfo.role_id;//玩家ID
            string channelId =role_id.ToString().Substring(0, 4);
            int channel = int.Parse(channelId);//渠道id
            if (channel == 1000)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }
    }

    private void RefreshTable()
    {
        table.Reposition();
        PanelScrollView.RestrictWithinBounds(true);
        PanelScrollView.ResetClipping();
    }

    private List<ExlRow> SortBySortID(List<ExlRow> rows)
    {
        List<ExlRow> newRows = new List<ExlRow>();
        // OrderBy is stable, so rows with equal Sort values keep their table order. A non-numeric
        // Sort field makes int.Parse throw while the loop enumerates.
        var result = rows.OrderBy(item => int.Parse(item.GetRowField(ExlField_More.Sort).ToString()));

        foreach (var item in result)
        {
            newRows.Add(item);
        }

        return newRows;
    }

    GameObject SetPostion(GameObject obj)
    {
        obj.transform.localPosition = new Vector3(x, y);
        x += 156;
        return obj;
    }

    void SetRowName(GameObject obj)
    {
        obj.name = "row" + index;
        index++;
    }
}
