/*
 * Lists the entries of the battle building table as rows in contentTable, skipping building type
 * 201 and reusing a pool of row objects. InitAllIntergal hides every pooled row, fills one free
 * row per remaining entry through GetFreeInfo, then lays out the table.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetIntegralInfo : MonoBehaviour
{
    public GameObject TableContentInfoPre;
    public UITable contentTable;

    private List<TableContentInfo> infoList = new List<TableContentInfo>();

    void Awake()
    {
        TableContentInfoPre = GameAssetCache.LoadPrefab("Prefabs/LeagueMatch/TableContentInfo") as GameObject;
    }

    public void InitAllIntergal()
    {
        for (int i = 0; i < infoList.Count; i++)
        {
            infoList[i].gameObject.SetActive(false);
        }

        int rowCount = ExlDataMgr.BattleBuilding.GetRowCount();
        ExlRow row = null;
        for (int i = 0; i < rowCount; i++)
        {
            row = ExlDataMgr.BattleBuilding.GetRowByIndex(i);
            // Entries whose building type is 201 get no row.
            if (int.Parse(row.GetRowField(ExlField_BattleBuilding.BuildingType).ToString()) == 201)
            {
                continue;
            }
            GetFreeInfo().RefreshTableContent(row, false);
            row = null;
        }

        contentTable.Reposition();
    }

    /// <summary>
    /// The first hidden row is reused, and a new one is cloned only when all rows are in use; the
    /// row returned is always active.
    /// </summary>
    public TableContentInfo GetFreeInfo()
    {
        TableContentInfo temp = null;

        for (int i = 0; i < infoList.Count; i++)
        {
            if (!infoList[i].gameObject.activeSelf)
            {
                temp = infoList[i];
                break;
            }
        }

        if (temp == null)
        {
            temp = NGUITools.AddChild(contentTable.gameObject, TableContentInfoPre).GetComponent<TableContentInfo>();
            infoList.Add(temp);
        }

        if (!temp.gameObject.activeSelf)
        {
            temp.gameObject.SetActive(true);
        }

        return temp;
    }
}
