/*
 * Shows the alliances that can sign up in a wrapped scroll list, creating at most seven recycled
 * rows. Awake adds the prefab's own component as the first pooled row and hooks UpdateItem; Init
 * fetches the list, sets the index range, creates rows until the pool covers the smaller of seven
 * and the list size, and resets the scroll position.
 */
using net_pb;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeagueCanSignPanel : ComponentBase
{
    /// <summary>
    /// Caps the number of rows created, not the number of entries; wrapping reuses rows to show
    /// more.
    /// </summary>
    static int maxCount = 7;

    public GameObject RankingItemPre;

    public UIWrapContent Table;
    private UIScrollView scrollView;

    private List<S2CBattleAlliance> list;

    private List<RankingDetailItemMsgToArmy> armyList = new List<RankingDetailItemMsgToArmy>(maxCount);

    void Awake()
    {
        RankingDetailItemMsgToArmy ranking = RankingItemPre.GetComponent<RankingDetailItemMsgToArmy>();
        if (ranking != null)
        {
            armyList.Add(ranking);
        }

        Table.onInitializeItem += UpdateItem;
        scrollView = Table.GetComponentInParent<UIScrollView>();
    }

    void UpdateItem(GameObject go, int wrapIndex, int realIndex)
    {
        RankingDetailItemMsgToArmy temp = go.GetComponent<RankingDetailItemMsgToArmy>();
        // Real indices run from 0 down to minIndex, so the absolute value gives the list position;
        // rows outside the list are hidden, and the rank shown is the position plus one.
        int _realIndex = Mathf.Abs(realIndex);
        if (temp != null && list!=null && _realIndex > -1 && _realIndex < list.Count )
        {
            if (! go.activeSelf)
            {
                go.SetActive(true);
            }

            temp.Init(list[_realIndex], (_realIndex + 1), false);
        }
        else
        {
            if (go.activeSelf)
            {
                go.SetActive(false);
            }
        }
    }

    public void Init()
    {
        list = Game.LeagueMatchMgr.GetCanSignList();
        if (list != null)
        {
            // Example: 10 alliances need 7 rows, while 3 alliances need 3.
            int activeCnt = list.Count > maxCount ? maxCount : list.Count;


            Table.maxIndex = 0;
            // With 10 alliances minIndex is -9, so real indices 0 to -9 map to entries 0 to 9.
            Table.minIndex = -list.Count + 1;
           
            // The pool only grows; no rows are removed here when the list gets shorter.
            if (armyList.Count < activeCnt)
            {
                for (int i = armyList.Count; i < activeCnt; i++)
                {
                    RankingDetailItemMsgToArmy ranking = CreateArmy();
                    if (ranking != null)
                    {
                        armyList.Add(ranking);
                    }
                    else
                    {
                        GameDebug.LogError("==Error  Create Army==");
                    }
                }
            }

            if (scrollView != null)
            {
                scrollView.ResetPosition();
            }
        }
    }

    private RankingDetailItemMsgToArmy CreateArmy()
    {
        GameObject go = NGUITools.AddChild(Table.gameObject, RankingItemPre);
        RankingDetailItemMsgToArmy ranking = go.GetComponent<RankingDetailItemMsgToArmy>();
        return ranking;
    }
}
