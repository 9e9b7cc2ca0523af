/*
 * Shows a paged ranking list with a closing countdown for three sources. Event ranks of type above
 * 10 fetch pages from the server, a pay activity's rank is requested whole, and a tower rank list
 * is shown as type 15. Server replies arrive through two events subscribed for the component's
 * whole lifetime and end in ShowRankList. ShowRankList fills pooled row items and caches each page
 * by number, except in pay-activity mode. OnDisable clears that mode and the cache, so each
 * opening starts fresh. When the countdown ends the window closes, except in pay-activity mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class ActivityAllRankDetail : ComponentBase
{
    public UILabel title;
    public UIScrollView SV;
    public UITable table;
    public UILabel MyRankLabel;
    public UILabel MyScore;
    public UILabel TimeLeftLabel;
    public SpringPanel Sp;

    /// <summary>
    /// Types 3, 13 and 15 rank alliances and the other types rank roles; types above 10 also append
    /// a server tag to each name.
    /// </summary>
    int EventObjType;
    int eventId;
    int Page;
    GameObject Child;
    bool FromPayActivity;

    /// <summary>
    /// Row count of the last page shown; a page shorter than CountInPage stops further forward
    /// requests.
    /// </summary>
    int ItemcountInPage;
    const int CountInPage = 20;
    List<ActivityAllRankItem> ItemList = new List<ActivityAllRankItem>();

    string timeAfterStr = string.Empty;
    int MaxCount = 300;
    /// <summary>
    /// Pages already received, keyed by page number from 1, so paging back needs no new request.
    /// </summary>
    Dictionary<int, List<PBRanker>> PageAndRecordDic = new Dictionary<int, List<PBRanker>>();


    void Start()
    {
        Singleton<Game>.Instance.CrossEventRankPageEve += GetRankPage;
        Singleton<Game>.Instance.S2CScoreActivityAllRankEve += ShowScoreActivityAllRank;
    }
    void OnDestroy()
    {
        Singleton<Game>.Instance.CrossEventRankPageEve -= GetRankPage;
        Singleton<Game>.Instance.S2CScoreActivityAllRankEve -= ShowScoreActivityAllRank;
    }
    void OnDisable()
    {
        FromPayActivity = false;
        if (PageAndRecordDic.Count != 0)
        {
            PageAndRecordDic.Clear();
        }
    }

    public void InitActivityAllRankDetail(string activityname, List<PBRanker> activityrankList, int EventObjType, int eventId, double countdown, int myrank)
    {
        Page = 0;
        title.text = ExlDataMgr.GetText(2000673);
        timeAfterStr = ExlDataMgr.GetText(2745);
        this.EventObjType = EventObjType;
        this.eventId = eventId;
        Setfalse();
        ItemcountInPage = CountInPage;
        // Types above 10 request page 1 from the server, since GetEventRankPage moves Page from 0
        // to 1; other types show the passed list directly as page 1.
        if (EventObjType > 10)
            GetEventRankPage();
        else
        {
            Page++;
            ShowRankList(activityrankList);
        }
        string rankstr = ExlDataMgr.GetText(3403) + ":";
        if (EventObjType == 3 || EventObjType == 13)
        {
            rankstr = ExlDataMgr.GetText(3404) + ":";
        }
        //ServerList里面rank1为第0名
        myrank += 1;
        // Ranks beyond the configured limit are shown as the limit followed by "+".
        MaxCount = int.Parse(ExlField_GameConfig.GetArg1((int)ConfigID.CONFIG_ACTIVITY_RANK_COUNT));
        if (myrank > MaxCount)
        {
            MyRankLabel.text = rankstr + MaxCount + "+";
        }
        else
        {
            MyRankLabel.text = rankstr + myrank;
        }
        MyScore.text = string.Empty;

        StopAllCoroutines();
        StartCoroutine(SetCountDown(countdown));
    }
    public void InitPayActivityRank(int payactivityid, int myscore, int myrank,int maxrank)
    {
        FromPayActivity = true;

        title.text = ExlDataMgr.GetText(2741);
        timeAfterStr = ExlDataMgr.GetText(2745);
        Setfalse();

        StopAllCoroutines();

        MaxCount = maxrank;
        string rankstr = ExlDataMgr.GetText(3403) + ":";
        // Below this activity's minimum score from the table, a fixed text replaces the rank.
        if (myscore < ExlField_PromotePayNew.GetLimitCostRank(payactivityid))
        {
            MyRankLabel.text = ExlDataMgr.GetText(2000854);
        }
        else if (myrank > MaxCount)
        {
            MyRankLabel.text = rankstr + MaxCount + "+";
        }
        else
        {
            MyRankLabel.text = rankstr + myrank;
        }
        MyScore.text = ExlDataMgr.GetText(2000632) + ":" + GameCoinUtil.ToQianFenHaoString(myscore);
        StopAllCoroutines();
        double countdown = Game.PayMsg.GetScoreActivityCountdown();
        StartCoroutine(SetCountDown(countdown));
        // The loading indicator stays until ShowScoreActivityAllRank closes it.
        LittleLoading.Open(3);
        GameSendMsg.C2SScoreActivityAllRank(payactivityid);
    }
    public void InitMiracleAllRankDetail(List<PBRanker> miraclerankList, double countdown, int myrank, int titleId)
    {
        int eventid = (int) EventId.EVENTID_TOWER_RANK;
        int eventstyle = 15;
        Page = 0;
        title.text = ExlDataMgr.GetText(titleId);
        timeAfterStr = ExlDataMgr.GetText(2745);
        EventObjType = eventstyle;
        this.eventId = eventid;
        Setfalse();
        ItemcountInPage = CountInPage;

        ShowRankList(miraclerankList);

        if (!Game.AlliancesMgr.AllianceState || Game.AlliancesMgr.AllianceInfo == null)
        {
            MyRankLabel.text = ExlDataMgr.GetTranslation("{1712511}");
        }
        else
        {
            string rankstr = ExlDataMgr.GetText(3404) + ":";
            MaxCount = 100;
            if (myrank < 1 || myrank > MaxCount)
            {
                MyRankLabel.text = rankstr + MaxCount + "+";
            }
            else
            {
                MyRankLabel.text = rankstr + myrank;
            }
        }

        StopAllCoroutines();
        // For ranks after the first six, the list is scrolled toward the own row: rank 50 in a
        // 100-entry list gives a drag amount of 0.5.
        if(myrank > 6)
        {
            StartCoroutine(SetCountDown(countdown, (float)myrank / miraclerankList.Count));
        }
        else
        {
            StartCoroutine(SetCountDown(countdown));
        }
    }

    IEnumerator SetCountDown(double countdown, float y = 2)
    {
        // The default y of 2 disables the scroll. Any y up to 1 scrolls once, on the third frame
        // and only for type 15, after the table has had frames to lay out.
        bool isSetDragAmount = y > 1 ? false : true;
        int index = 0;
        while (countdown > 0)
        {
            countdown -= RealTime.deltaTime;
            // Adding 1 rounds the display up: 4.3 seconds left shows as 5.
            TimeLeftLabel.text = string.Format(timeAfterStr, DateTimeExtend.ToSmartTimeFormatString((int)countdown + 1));

            yield return 0;
            index++;
            if (EventObjType == 15 && index == 3 && isSetDragAmount)
            {
                Debug.Log("==SetDragAmount==" + y.ToString("000000"));
                isSetDragAmount = false;
                SV.SetDragAmount(0, y, false);
            }
        }
        if (!FromPayActivity)
        {
            CloseWindows();
        }
        else
        {
            TimeLeftLabel.text = ExlDataMgr.GetText(2000857);
        }

    }

    void GetEventRankPage()
    {
        if (!FromPayActivity && EventObjType > 10)
        {
            // A positive spring-panel offset with a page loaded pages back, with page 1 as the
            // floor. Otherwise it pages forward; if the last page had fewer than 20 rows, no
            // request is sent and Page is restored.
            if (Sp.PlaceXY() > 0 && Page != 0)
            {
                if (Page <= 1)
                {
                    return;
                }
                Page--;
                if (PageAndRecordDic.ContainsKey(Page)) 
                {
                    ShowRankList(PageAndRecordDic[Page]);
                }
                else
                {
                    GameSendMsg.C2SGetCrossServerEventRankPage(eventId, Page);
                    LittleLoading.Open(3);
                }
            }
            else
            {
                Page++;
                if (PageAndRecordDic.ContainsKey(Page))
                {
                    ShowRankList(PageAndRecordDic[Page]);
                    return;
                }
                if (ItemcountInPage >= CountInPage)
                {
                    GameSendMsg.C2SGetCrossServerEventRankPage(eventId, Page);
                    LittleLoading.Open(3);
                }
                else
                {
                    Page--;
                }
            }
        }
    }

    void Setfalse()
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].gameObject.activeSelf)
            {
                ItemList[i].gameObject.SetActive(false);
            }
        }
    }

    void GetRankPage(S2CCommonRanking info)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        LittleLoading.Close();
        // Loading closes for any reply while visible, but only replies for the current event are
        // shown.
        if (info.eventId != eventId)
        {
            return;
        }
        ShowRankList(info.ranking);
    }
    void ShowScoreActivityAllRank(S2CCommonRanking info)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        Setfalse();
        LittleLoading.Close();
        // The pay-activity reply holds the whole list and is shown as page 1.
        Page = 1;
        ShowRankList(info.ranking);
    }

    void ShowRankList(List<PBRanker> activityrankList)
    {
        if (activityrankList == null)
        {
            return;
        }
        // An empty page keeps the previous rows but sets ItemcountInPage to 0, which blocks
        // further forward requests.
        ItemcountInPage = activityrankList.Count;
        if (ItemcountInPage == 0)
        {
            return;
        }
        if (!FromPayActivity)
        {
            if (!PageAndRecordDic.ContainsKey(Page))
            {
                PageAndRecordDic.Add(Page, activityrankList);
            }
        }
        Setfalse();
        List<long> roleids = new List<long>();

        int index = 1;
        for (int i = 0; i < activityrankList.Count; i++)
        {
            PBRanker actrank = activityrankList[i];
            bool isselfrank = false;
            // Alliance-ranked types mark the own alliance's row. Other types mark the own role and
            // gather role ids for the photo request at the end.
            if (EventObjType == 3 || EventObjType == 13 || EventObjType == 15)
            {
                if (Game.AlliancesMgr.AllianceState)
                {
                    isselfrank = Game.AlliancesMgr.AllianceInfo.id == actrank.allianceId ? true : false;
                }
            }
            else
            {
                isselfrank = Singleton<Game>.Instance.ClientRoleInfo.role_id == actrank.role_id ? true : false;

                if (actrank.role_id > 0)
                {
                    roleids.Add(actrank.role_id);
                }
            }

            ActivityAllRankItem item = Getitem();

            string name = actrank.role_name;
            if(EventObjType == 13 || EventObjType == 3 || EventObjType == 15)
            {
                name = actrank.aliance_name;
            }
            if (!string.IsNullOrEmpty(actrank.aliance_tag))
            {
                name = "(" + actrank.aliance_tag + ")" + name;
            }
            if (EventObjType > 10)
            {
                if (EventObjType == 13 || EventObjType == 15)
                {
                    name = name + " " + GetFromServer(actrank.allianceId);
                }
                else
                {
                    name = name + " " + GetFromServer(actrank.role_id);
                }
            }
            if (EventObjType != 15)
            {
                // Rank numbers continue across pages, so row 1 of page 2 is rank 21; type 15
                // numbers within the list only.
                item.InitActivityAllRankItem(index + (Page - 1) * CountInPage, name, actrank.value, actrank, EventObjType, isselfrank);
            }
            else
            {
                item.InitActivityAllRankItem(index, name, actrank.value, actrank, EventObjType, isselfrank);
            }
            index++;
        }

        table.Reposition();
        SV.RepositionLate();

        if (!Singleton<Game>.Instance.IfInAuditService())
            GameSendMsg.C2SGetUploadPhotos(3, Singleton<Game>.Instance.ClientRoleInfo.role_id, roleids);

    }

    ActivityAllRankItem Getitem()
    {
        if (Child == null)
        {
            Child = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityAllRankItem", false) as GameObject;
        }
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (!ItemList[i].gameObject.activeSelf)
            {
                ItemList[i].gameObject.SetActive(true);
                return ItemList[i];
            }
        }
        GameObject itemobj = NGUITools.AddChild(table.gameObject, Child);
        ActivityAllRankItem dailyitem = itemobj.GetComponent<ActivityAllRankItem>();
        ItemList.Add(dailyitem);
        return dailyitem;
    }

    /// <summary>
    /// Takes the first four digits of the id and subtracts 1000: an id starting with 1023 gives
    /// "(#23)".
    /// </summary>
    static string GetFromServer(long roleid)
    {
        string roleidprefix = roleid.ToString().Substring(0, 4);
        int id = int.Parse(roleidprefix);
        return "(#" + (id - 1000) + ")";
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
