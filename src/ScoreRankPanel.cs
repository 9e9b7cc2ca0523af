/*
 * Score ranking window with recycled rows. Awake wraps Table's UIWrapContent in a
 * UIWrapContentHelper, whose render event fills each visible row from LeagueMatchMgr.rankerList.
 * While the window is enabled, each ranking event resets the scroll and refreshes the helper with
 * the current list count.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
public class ScoreRankPanel : ComponentBase
{
    public GameObject Table;
    GameObject ScoreRankItem;

    UIWrapContent wrapContent;
    UIWrapContentHelper WrapContentHelper;
    PBRanker ranker;
    List<long> roleIds;

    void Awake()
    {
        ScoreRankItem = GameAssetCache.LoadPrefab("Prefabs/LeagueMatch/ScoreRankItem", false, true, true) as GameObject;
        if (wrapContent == null)
        {
            wrapContent = Table.GetComponent<UIWrapContent>();
        }
        WrapContentHelper = UIWrapContentHelper.Create(wrapContent);
        WrapContentHelper.OnRenderEvent += UpdateItem;
    }

    private void UpdateItem(GameObject go, int realIndex)
    {
        // Abs turns a negative realIndex, for example -3, into list index 3.
        int index = Mathf.Abs(realIndex);

        SetRankList(go, index);
    }

    private void SetRankList(GameObject go, int index)
    {
        // Rows past the end of rankerList are hidden rather than filled.
        if (Game.LeagueMatchMgr.rankerList.Count <= index)
        {
            go.SetActive(false);
            return;
        }
        go.SetActive(true);
        ScoreRankItemDetail detail = go.GetComponent<ScoreRankItemDetail>();
        // index + 1 gives the 1-based rank that ScoreRankItemDetail uses to choose a medal or a
        // number.
        detail.Init(Game.LeagueMatchMgr.rankerList[index], index + 1);
    }
    public void CloseBtn()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.S2CBermudaWarRankingEvent += RefreshRank;
    }

    private void RefreshRank(S2CCommonRanking ays)
    {
        // The scroll is reset before the refresh, so a new list always starts from its first
        // entry.
        WrapContentHelper.ResetScroll();
        WrapContentHelper.Refresh(Game.LeagueMatchMgr.rankerList.Count, 2f, 3f, false, false);
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CBermudaWarRankingEvent -= RefreshRank;
    }
}
