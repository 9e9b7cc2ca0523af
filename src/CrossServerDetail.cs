/*
 * Shows one war zone's cross-server ranking as pages of rows in an NGUI table, plus up to three
 * rows for the player's own place. InitCrossWorldRankDetailUI stores the zone, resets to page 1,
 * sends the page request and fills the own-place rows from the ranking it is given. The page reply
 * reaches GetRank through the event subscribed in OnEnable, and GetRank rewrites the pooled row
 * items. Scrolling calls getPages, which steps the page up or down and sends another request.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrossServerDetail : ComponentBase
{
    public UILabel Title;
    public UIScrollView SV;
    public SpringPanel Sp;
    public UITable table;//table组件
    /// <summary>
    /// Own-place rows: index 0 is the player, and 1 and 2 are the two places just above.
    /// </summary>
    public WorldBossHistroyItem[] MyRanks;

    //obj
    private GameObject ItemPrefab;

    private WorldBossHistroyItem TitleUI;
    private int WarZone;

    /// <summary>
    /// Pool of row items shared by every page. It only grows, to the length of the longest page
    /// seen, and items are hidden rather than removed.
    /// </summary>
    List<WorldBossHistroyItem> ItemList = new List<WorldBossHistroyItem>();

    void Awake()
    {
        ItemPrefab = GameAssetCache.LoadPrefab("Prefabs/WorldBoss/WorldBossHistroyItem", false) as GameObject;
    }

    void OnEnable()
    {
        // Hides the pooled rows so a reopened window does not keep the previous rows on show
        // before a new reply fills them.
        SetAllFalse();
        Title.text = "[f48c37]" + ExlDataMgr.GetText(3408);
        //监听
        Game.Instance.OnS2CCrossServerRankEve += GetRank;
    }

    void OnDisable()
    {
        Game.Instance.OnS2CCrossServerRankEve -= GetRank;
    }

    void SetAllFalse()
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].gameObject.SetActive(false);
        }
    }

    public void InitCrossWorldRankDetailUI(int WarZone, S2CCommonRanking ranks)
    {
        this.WarZone = WarZone;
        //刷新数据 清空返回该分区数据
        if (RankList.Count != 0)
        {
            RankList.Clear();
        }

        page = 1;
        GetCurrentPage();

        //initMyRank
        for (int i = 0; i < MyRanks.Length; i++)
        {
            // All three own-place rows start hidden, and SetMyRank shows only those it fills.
            MyRanks[i].gameObject.SetActive(false);
        }

        // ranks is null when the zone's scores have not come yet; then there is no own place.
        selfrank = ranks != null ? ranks.selfRank : 0;
        //服务器也可能返回个人的排名为0 给自己指定的名次
        if (ranks != null && ranks.selfData != null)
        {
            SetMyRank(MyRanks[0], selfrank, ranks.selfData);

            // Here entry i of the ranking is place i+1, so neighbours are picked by place. For
            // selfrank 4, index 2 becomes place 3 in MyRanks[1] and index 1 becomes place 2 in
            // MyRanks[2]. With selfrank 0 or 1 no neighbour matches, and with 2 only the place
            // above does.
            if (selfrank <= 6)
            {
                //前六名
                for (int i = 0; i < ranks.ranking.Count; i++)
                {
                    if (i + 1 == selfrank - 1)
                    {
                        SetMyRank(MyRanks[1], selfrank - 1, ranks.ranking[i]);
                    }

                    if (i + 1 == selfrank - 2)
                    {
                        SetMyRank(MyRanks[2], selfrank - 2, ranks.ranking[i]);
                    }
                }
            }
            else
            {
                //超过六名 领取最后两个人
                for (int i = ranks.ranking.Count - 1; i >= 0; i--)
                {
                    // Beyond place 6 the neighbours come from the end of the list. With 10 entries
                    // and selfrank 15, index 8 shows as place 14 and index 7 as place 13.
                    if (i == ranks.ranking.Count - 2)
                    {
                        SetMyRank(MyRanks[1], selfrank - 1, ranks.ranking[i]);
                    }

                    if (i == ranks.ranking.Count - 3)
                    {
                        SetMyRank(MyRanks[2], selfrank - 2, ranks.ranking[i]);
                    }
                }
            }
        }
    }

    void SetMyRank(WorldBossHistroyItem item, int rank, PBRanker rankinfo)
    {
        // A null entry leaves the row hidden, as the caller set it.
        if (rankinfo == null)
        {
            return;
        }

        item.gameObject.SetActive(true);

        string Union = rankinfo.aliance_tag;
        // An empty alliance tag adds no brackets, so the name then starts with the role name.
        if (Union.Length > 0)
            Union = "(" + Union + ")";

        string name = Union + rankinfo.role_name + WorldLandName.GetFromServer(rankinfo.role_id);
        string dameg = rankinfo.value.ToString();

        item.InitCrossWorldItem(rank.ToString(), name, dameg);
        item.SetRankSpr(rank);
    }

    int page = 1;
    // Places in a page of the reply, so page 2 starts at place 21.
    const int CountInPage = 20;
    List<PBRanker> RankList = new List<PBRanker>();
    public void GetCurrentPage()
    {
        GameSendMsg.C2SUniverseRank(WarZone, page);
    }

    public void getPages()
    {
        // 返回正数为True 负数为FALSE
        if (Sp.PlaceXY() > 0)
        {
            GetFrontPage();
        }
        else
        {
            GetNextPage();
        }
    }

    // 获取下一页
    public void GetNextPage()
    {
        // The page advances and the request goes out at once; the rows change only when GetRank
        // handles the reply.
        page++;
        GetCurrentPage();
    }

    // 获取上一页
    public void GetFrontPage()
    {
        page--;
        // Page 1 is the floor. Stepping back from it restores 1 and sends no request.
        if (page <= 0)
        {
            page = 1;
            return;
        }

        GetCurrentPage();
    }

    int selfrank;

    void GetRank(S2CCommonRanking info)
    {
        //服务器有可能也会主动发送这个协议 比如个人数据发生变化 刷一次排行数据
        //当服务器主动推送时 是不会推入分区值
        if (RankList.Count != 0)
        {
            // Only the current page is kept, so the list is emptied before the reply's rows are
            // added.
            RankList.Clear();
        }
        // Rows are numbered from the page's first place on (first + i + 1), so the number shown is
        // the place in the whole ranking.
        RankList.AddRange(info.ranking);
        // page is whatever was last requested, so a reply the server sends unasked is numbered as
        // that page too. With 20 places per page, page 3 gives first = 40, and row i = 0 is
        // labelled 41.
        int first = (page - 1) * CountInPage;

        // The header row is created once, first in the table, and kept for every later page.
        if (TitleUI == null)
        {
            GameObject go = NGUITools.AddChild(table.gameObject, ItemPrefab);
            TitleUI = go.GetComponent<WorldBossHistroyItem>();
            TitleUI.InitCrossWorldHistroyItem(ExlDataMgr.GetText(2000038), ExlDataMgr.GetText(2000373), ExlDataMgr.GetText(2723), -1, false);
            TitleUI.Back.SetActive(true);
        }

        //allhitoryInfos
        for (int i = 0; i < RankList.Count; i++)
        {
            string Union = RankList[i].aliance_tag;
            if (Union.Length > 0)
                Union = "(" + Union + ")";

            string name = Union + RankList[i].role_name + WorldLandName.GetFromServer(RankList[i].role_id);

            string dameg = RankList[i].value.ToString();

            // Existing items are reused before new ones are added. Reused items are reactivated,
            // because a shorter earlier page may have hidden them.
            if (i < ItemList.Count)
            {
                if (!ItemList[i].gameObject.activeSelf)
                {
                    ItemList[i].gameObject.SetActive(true);
                }

                // The own row is highlighted when its place matches selfrank.
                if (first + i + 1 == selfrank)
                {
                    ItemList[i].InitCrossWorldHistroyItem((first + i + 1).ToString(), name, dameg, first + i, true, true);
                }
                else
                {
                    ItemList[i].InitCrossWorldHistroyItem((first + i + 1).ToString(), name, dameg, first + i, false, false);
                }
            }
            else
            {
                GameObject go = NGUITools.AddChild(table.gameObject, ItemPrefab);
                WorldBossHistroyItem item = go.GetComponent<WorldBossHistroyItem>();

                if (first + i + 1 == selfrank)
                {
                    item.InitCrossWorldHistroyItem((first + i + 1).ToString(), name, dameg, first + i, true, true);
                }
                else
                {
                    item.InitCrossWorldHistroyItem((first + i + 1).ToString(), name, dameg, first + i, false, false);
                }

                ItemList.Add(item);
            }
        }

        // Items left over from a longer earlier page are hidden, not destroyed, so the table shows
        // only this page's rows.
        for (int i = RankList.Count; i < ItemList.Count; i++)
        {
            ItemList[i].gameObject.SetActive(false);
        }

        // The table is laid out again after all rows are set, so rows that were shown or hidden
        // are positioned together.
        table.RepositionLate();
    }

    void ShowAllHistroy(PBAllWorldBoss info)
    {
        //show title
        if (TitleUI == null)
        {
            GameObject go = NGUITools.AddChild(table.gameObject, ItemPrefab);
            TitleUI = go.GetComponent<WorldBossHistroyItem>();
            TitleUI.InitWorldBossHistroyItem(ExlDataMgr.GetText(2000368), ExlDataMgr.GetText(2000369), ExlDataMgr.GetText(2000370), -1);
        }

        //allhitoryInfos
        int Length = info.worldBosses.Count;
        for (int i = 0; i < Length; i++)
        {
            int gdId = info.worldBosses[i].gdId;
            string name = ExlField_WorldBoss.GetWorldBossName(gdId);
            string playername = info.worldBosses[i].killerName;
            if (playername == string.Empty)
            {
                playername = ExlDataMgr.GetText(2000359);
            }
            string time = DateTimeExtend.ToTimeFormatString(info.worldBosses[i].endTime, 3);

            if (i < ItemList.Count)
            {
                if (!ItemList[i].gameObject.activeSelf)
                {
                    ItemList[i].gameObject.SetActive(true);
                }
                ItemList[i].InitWorldBossHistroyItem(name, playername, time, i);
            }
            else
            {
                GameObject go = NGUITools.AddChild(table.gameObject, ItemPrefab);
                WorldBossHistroyItem item = go.GetComponent<WorldBossHistroyItem>();
                item.InitWorldBossHistroyItem(name, playername, time, i);

                ItemList.Add(item);
            }
        }

        table.RepositionLate();
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
