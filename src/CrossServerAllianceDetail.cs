/*
 * Shows one war zone's cross-server alliance ranking, page by page, in a table of pooled rows.
 * InitCrossWorldRankDetailUI sets the zone, resets to page 1, and either draws a given reply or
 * requests one. The paging methods change page and send a request. GetRank, subscribed to the rank
 * reply event while enabled, redraws the rows and derives the shown ranks from the current page
 * value.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class CrossServerAllianceDetail : ComponentBase
{
    public UILabel Title;
    public UIScrollView SV;
    public SpringPanel Sp;
    public UITable table;

    private GameObject ItemPrefab;
    public WorldBossHistroyItem TitleUI;
    List<CrossServerAllianceRankItem> ItemList = new List<CrossServerAllianceRankItem>();
    private int WarZone;

    private int page = 1;
    // Places in a page of the reply, so page 2 starts at place 21.
    const int CountInPage = 20;
    List<PBRanker> RankList = new List<PBRanker>();
    /// <summary>
    /// The row prefab is loaded once and instantiated by GetRank for rows the pool lacks.
    /// </summary>
    void Awake()
    {
        ItemPrefab = GameAssetCache.LoadPrefab("Prefabs/CrossServer/CrossServerAllianceRankItem", false, true, true, null) as GameObject;
    }



    void OnEnable()
    {
        SetAllFalse();
        Title.text = "[f48c37]" + ExlDataMgr.GetText(3409);
        // The handler is removed in OnDisable, so replies arriving while hidden are not drawn.
        Singleton<Game>.Instance.OnS2CCrossServerAllianceRankEve += GetRank;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CCrossServerAllianceRankEve -= GetRank;
    }

    void SetAllFalse()
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].gameObject.SetActive(false);
        }
    }


    public void InitCrossWorldRankDetailUI(int WarZone, S2CUniverseWarRankingTop ranks)
    {
        this.WarZone = WarZone;
        page = 1;

        if (TitleUI != null)
        {
            TitleUI.InitCrossWorldHistroyItem(ExlDataMgr.GetText(2000038), ExlDataMgr.GetText(3411), ExlDataMgr.GetText(2723), -1, false, false);//"排名", "战力", "所属联盟"
            TitleUI.Back.SetActive(true);
        }

        if (ranks != null)
        {
            GetRank(ranks);
        }
        else
        {
            GetCurrentPage();
        }
    }



    public void GetCurrentPage()
    {
        GameSendMsg.C2SGetCrossServeAllianceRank(WarZone, page);
        LittleLoading.Open(3);
    }

    public void getPages()
    {
        // A positive SpringPanel position requests the previous page; anything else requests the
        // next one.
        if (Sp.PlaceXY() > 0)
        {
            GetFrontPage();
        }
        else
        {
            GetNextPage();
        }
    }

    public void GetNextPage()
    {
        page++;
        GetCurrentPage();
    }

    public void GetFrontPage()
    {
        // page is lowered before the check, so on page 1 it becomes 0 and nothing is sent. A later
        // GetNextPage takes it back to 1.
        page--;
        if(page <= 0)
        {
            return;
        }
        GetCurrentPage();
    }

    void GetRank(S2CUniverseWarRankingTop info)
    {
        if(RankList.Count !=0)
        {
            RankList.Clear();
        }
        // The reply's list replaces the previous page's entries rather than being added to them.
        RankList.AddRange(info.ranking);

        if (TitleUI != null)
        {
            TitleUI.InitCrossWorldHistroyItem(ExlDataMgr.GetText(2000038), ExlDataMgr.GetText(3411), ExlDataMgr.GetText(2723), -1, false, false);//"排名", "战力", "所属联盟"
            TitleUI.Back.SetActive(true);
        }
        
        // Rows beyond the new list are switched off before the list is refilled.
        SetAllFalse();
        // For example, page 3 gives first 40, so row 0 shows rank 41.
        int first = (page - 1) * CountInPage;
        for (int i = 0; i < RankList.Count; i++)
        {
            if (i < ItemList.Count)
            {
                if (!ItemList[i].gameObject.activeSelf)
                {
                    ItemList[i].gameObject.SetActive(true);
                }
                // Ranks are counted on from the page's first place, so the rank shown is the place in
                // the whole ranking.
                ItemList[i].InitCrossServerAllianceRankItem(first + i + 1, RankList[i]);
            }
            else
            {
                // Rows are only added, never removed, so the pool grows to the longest page
                // received.
                GameObject obj = NGUITools.AddChild(table.gameObject, ItemPrefab);
                CrossServerAllianceRankItem item = obj.GetComponent<CrossServerAllianceRankItem>();
                item.InitCrossServerAllianceRankItem(first + i + 1, RankList[i]);
                ItemList.Add(item);
            }
        }
        table.RepositionLate();
    }
    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
