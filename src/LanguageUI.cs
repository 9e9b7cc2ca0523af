/*
 * Builds a grid of language choices each time the panel is enabled. It clears the table, loads a
 * row prefab and an item prefab, and places the non-null rows of the language table left to right,
 * RowLength items per row. While the panel is enabled it listens for the game's language-change
 * event, so the title is translated again; OnDisable removes that handler. The table is
 * repositioned a moment after the items are created.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using net_pb;

public class LanguageUI : ComponentBase
{
    public int RowLength = 4;

    public UITable table;

    public UILabel title;
    int x = -234;
    int y = 20;

    int index = 10;

    void Start()
    {
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt += RefrushLanguage;
        InitItem();
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt -= RefrushLanguage;
    }

    void RefrushLanguage()
    {
        title.text = ExlDataMgr.GetTranslation(ExlField_More.GetName(16).ToString());
    }

    void InitItem()
    {
        if (table.transform.childCount > 0)
        {
            NGUITools.ClearChildren(table.transform);
        }

        GameObject moreRow = GameAssetCache.LoadPrefab("Prefabs/More/MoreRowLine") as GameObject;
        GameObject languageItem = GameAssetCache.LoadPrefab("Prefabs/Language/LanguageFunctionItem") as GameObject;

        RefrushLanguage();


        GameObject row_child;


       

        List<ExlRow> list_row = new List<ExlRow>();

        for (int i = 0; i < ExlDataMgr.Language.GetRowCount(); i++)
        {
            if (ExlDataMgr.Language.GetRowByIndex(i) != null)
                list_row.Add(ExlDataMgr.Language.GetRowByIndex(i));
        }

        List<ExlRow> list = new List<ExlRow>();

        list = list_row;

        // Rows needed is the count divided by RowLength, rounded up. For example, 10 entries with
        // RowLength 4 give 10 / 4 = 2 with remainder 2, so 3 rows, and the last row holds 2 items.
        int itemCount = (list.Count % RowLength) == 0 ? list.Count / RowLength : list.Count / RowLength + 1;

        for (int i = 0; i < itemCount; i++)
        {
            row_child = NGUITools.AddChild(table.gameObject, moreRow);

            SetRowName(row_child);
            // Each row starts at x = -234, and SetPostion moves x on by 156 per item. Four items
            // therefore sit at -234, -78, 78 and 234.
            x = -234;
            y = 20;
            for (int j = 0; j < RowLength; j++)
            {
                if (list.Count == 0 || list[0] == null)
                {
                    break;
                }
                GameObject t_obj = NGUITools.AddChild(row_child, languageItem);
                SetPostion(t_obj).GetComponent<SetItemValue_Language>().Init(list[0]);
                // list is the same object as list_row, so removing the front entry uses up the
                // rows in table order. The break above ends the last, partly filled row.
                list.RemoveAt(0);
            }
        }

        // Invoke finds RefreshTable by its name, so renaming that method stops the repositioning
        // without a compile error.
        Invoke("RefreshTable", 0.1f);
    }

    void RefreshTable()
    {
        table.Reposition();
    }

    List<ExlRow> SortBySortID(List<ExlRow> rows)
    {
        List<ExlRow> list = new List<ExlRow>();
        var items = rows.OrderBy(item => int.Parse(item.GetRowField(ExlField_More.Sort).ToString()));
        foreach (var item in items)
            list.Add(item);
        return list;
    }

    GameObject SetPostion(GameObject obj)
    {
        obj.transform.localPosition = new Vector3(x, y);
        x += 156;
        return obj;
    }

    void SetRowName(GameObject obj)
    {
        // index is not reset between rebuilds, so row names keep rising from row10 across every
        // OnEnable.
        obj.name = "row" + index;
        index++;
    }
}
