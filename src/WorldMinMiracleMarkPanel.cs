/*
 * Panel listing marked locations. With isStart true, Init hides every row under the table and
 * fills the manager's mark list from the full list if it is empty. It then shows one pooled row
 * per entry in state 3 or 6. A close-mark event hides the rows with the matching id and lays out
 * the table again.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldMinMiracleMarkPanel : ComponentBase
{
    public UITable Table;

    private GameObject listPerfabs;
    private List<WorldMinMiracleMarkList> totalList = new List<WorldMinMiracleMarkList>();

    void OnEnable()
    {
        Singleton<Game>.Instance.MinmiracleCloseMarkEvent += Refresh;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.MinmiracleCloseMarkEvent -= Refresh;
    }


    public void Init(bool isStart = false)
    {
        // With isStart false the panel keeps its current rows.
        if (isStart == true)
        {
            //先隐藏所有的table
            for (int i = 0; i < Table.transform.childCount; i++)
            {
                Table.transform.GetChild(i).gameObject.SetActive(false);
            }
            // The mark list is filled only while it is empty, so entries it already holds are kept
            // rather than rebuilt.
            if (Game.MiracleMgr.MinWoderMarkList.Count <= 0)
            {
                for (int i = 0; i < Game.MiracleMgr.MinWoderList.Count; i++)
                {
                    if (Game.MiracleMgr.MinWoderList[i].state == 3 || Game.MiracleMgr.MinWoderList[i].state == 6)
                        Game.MiracleMgr.MinWoderMarkList.Add(Game.MiracleMgr.MinWoderList[i]);
                }
            }

            for (int i = 0; i < Game.MiracleMgr.MinWoderMarkList.Count; i++)
            {
                // State is checked again, since a list that was already non-empty was not filtered
                // above.
                if (Game.MiracleMgr.MinWoderMarkList[i].state == 3 || Game.MiracleMgr.MinWoderMarkList[i].state == 6)
                {
                    WorldMinMiracleMarkList tempItem = GetFreeList();
                    tempItem.Init(Game.MiracleMgr.MinWoderMarkList[i]);//显示
                }
            }
        }
    }

    void Refresh(int wonderId)
    {
        for (int j = 0; j < totalList.Count; j++)
        {
            if (totalList[j] == null)
            {
                continue;
            }
            if (totalList[j].CurWonderId == wonderId)
            {
                totalList[j].gameObject.SetActive(false);
            }
        }
        Table.Reposition();
    }


    /// <summary>
    /// Unlike the other pools here, this lookup activates the row before returning it. The row
    /// prefab loads only when first needed.
    /// </summary>
    WorldMinMiracleMarkList GetFreeList()
    {
        foreach (var item in totalList)
        {
            if (item != null && !item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
                return item;
            }
        }
        if (listPerfabs == null)
        {
            listPerfabs = (GameObject)GameAssetCache.LoadPrefab("Prefabs/MinMiracle/WorldMinMiracleMarkList");
        }
        GameObject tempGameObject = NGUITools.AddChild(Table.gameObject, listPerfabs);
        WorldMinMiracleMarkList tempItem = tempGameObject.GetComponent<WorldMinMiracleMarkList>();
        totalList.Add(tempItem);
        return tempItem;
    }
    public void OnClickClos()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
