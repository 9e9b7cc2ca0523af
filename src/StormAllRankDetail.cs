/*
 * Shows a scrolling list of alliance rankings for a battle cycle. Enabling the window requests the
 * first rank page and opens a short loading overlay. The reply arrives through
 * GetBattleCycleRankEvent, and ShowAllRank stores it in curInfo and tells the wrap-content helper
 * how many rows exist. The helper then calls UpdateItem for each visible row, which reads curInfo
 * and fills an ActivityAllRankItem. InitActivityAllRankDetail sets the title and event type and
 * restarts a per-frame countdown coroutine, which can set the scroll position once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using net_pb;

public class StormAllRankDetail : ComponentBase
{
    public UILabel title;
    public UIScrollView SV;
    public UITable table;
    public SpringPanel Sp;
    int EventObjType;//排行榜类型
    int eventId;
    public GameObject Child;
    public UIWrapContent wrapContent;
    private UIWrapContentHelper WrapContentHelper;
    S2CBattleCycleRank curInfo;

    public GameObject LblWinPoint;
    /// <summary>
    /// _isOver is passed to every row, and OnEnable uses it to decide whether LblWinPoint is
    /// visible.
    /// </summary>
    bool _isOver = false;
    List<ActivityAllRankItem> ItemList = new List<ActivityAllRankItem>();

    void Awake()
    {
        // The helper recycles a fixed set of row objects and uses UpdateItem as its render
        // callback, so curInfo must be set before Refresh asks for rows.
        WrapContentHelper = UIWrapContentHelper.Create(wrapContent);
        WrapContentHelper.OnRenderEvent += UpdateItem;
    }

    void Start()
    {
        // This handler is subscribed in Start and removed in OnDestroy, so replies also arrive
        // while the window is disabled; ShowAllRank drops those.
        Singleton<Game>.Instance.GetBattleCycleRankEvent += ShowAllRank;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.GetBattleCycleRankEvent -= ShowAllRank;
    }

    void OnEnable()
    {
        LblWinPoint.SetActive(!_isOver);
        var index = 1;
        // Requests page 1 on every enable; the 3-second loading overlay is closed by ShowAllRank
        // when the reply arrives.
        GameSendMsg.C2SGetBattleCycleRank(index);
        LittleLoading.Open(3f);
    }

    void OnDisable()
    {

    }

    public void InitActivityAllRankDetail(string activityname, List<net_pb.PBRanker> activityrankList, int EventObjType, int eventId, double countdown, int myrank)
    {
        title.text = ExlDataMgr.GetText(2000673);
        this.EventObjType = EventObjType;
        this.eventId = eventId;
        Setfalse();

        string strname = ExlDataMgr.GetText(3403) + ":";

        if (EventObjType == 3 || EventObjType == 13)
        {
            strname = ExlDataMgr.GetText(3404) + ":";
        }

        myrank++;

        // Stopping all coroutines first keeps at most one countdown running per window.
        StopAllCoroutines();
        StartCoroutine(SetCountDown(countdown));
    }

    System.Collections.IEnumerator SetCountDown(double countdown, float y = 2f, bool isMiracleLeague = false)
    {
        // The drag position is applied only when y is at most 1, so the default of 2 turns it off.
        // With y 0.5 and EventObjType 15, on the third frame the view jumps once to vertical drag
        // amount 0.5.
        bool isSetDragAmount = y > 1f ? false : true;
        int index = 0;

        // Without isMiracleLeague, the loop ends when countdown reaches zero. With it, the loop
        // continues until countdown has run out and GetMLShowCd for the current server time is
        // negative.
        while ((countdown > 0 && !isMiracleLeague) || isMiracleLeague)
        {
            // Counts down by NGUI's RealTime delta, one step per yielded frame.
            countdown -= RealTime.deltaTime;

            if (isMiracleLeague)
            {
                if (countdown <= 0)
                {
                    if (Game.MiracleLeagueMgr.GetMLShowCd(Game.GetServerTimeMilliseconds()) < 0)
                    {
                        break;
                    }
                }
            }
            yield return 0;
            index++;

            if (EventObjType == 15)
            {
                if (index == 3)
                {
                    if (isSetDragAmount)
                    {
                        Debug.Log("==SetDragAmount==" + y.ToString("000000"));
                        isSetDragAmount = false;
                        SV.SetDragAmount(0f, y, false);
                    }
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
    /// <summary>
    /// 制造假数据
    /// </summary>
    void MakeData()
    {
        // Builds eight sample rows, ranked 1 to 8 with wins 10 to 80, and shows them through the
        // same helper calls as ShowAllRank, without closing the loading overlay.
        S2CBattleCycleRank info = new S2CBattleCycleRank();
        for (int i = 0; i < 8; i++)
        {
            var rankInfo = new S2CBattleCycleRankInfo();
            rankInfo.rank = i + 1;
            rankInfo.win = (i + 1) * 10;
            rankInfo.allianceIcon = "AllianceSymbol0";
            rankInfo.allianceId = 100115335524585701;
            rankInfo.allianceName = "测试" + i;
            rankInfo.allianceTag = "CS" + i;
            info.rank.Add(rankInfo);
        }

        curInfo = info;
        WrapContentHelper.ResetScroll();
        WrapContentHelper.Refresh(info.rank.Count);
    }

    void ShowAllRank(S2CBattleCycleRank info)
    {
        if (!gameObject.activeSelf)
        {
            // A reply that arrives while the window is inactive is dropped, and curInfo stays as
            // it was.
            return;
        }
        Setfalse();
        LittleLoading.Close();
        curInfo = info;
        // Resetting the scroll before Refresh makes the new list start at its top.
        WrapContentHelper.ResetScroll();
        WrapContentHelper.Refresh(curInfo.rank.Count);
    }

    void UpdateItem(GameObject go, int realIndex)
    {
        // realIndex can be negative for wrap content, so its absolute value picks the row in
        // curInfo.rank; -3 reads row 3.
        var index = Mathf.Abs(realIndex);
        SetRankList2(go, index);
    }

    void SetRankList2(GameObject go, int index)
    {
        ActivityAllRankItem rankArr = go.GetComponent<ActivityAllRankItem>();
        var item = curInfo.rank[index];

        //添加联盟ID
        bool isSelfAlliance = false;
        // The own-alliance flag is checked only when the player is in an alliance, so AllianceInfo
        // is not read otherwise.
        if (Game.AlliancesMgr.AllianceState)
        {
            isSelfAlliance = Game.AlliancesMgr.AllianceInfo.id == item.allianceId;
        }
		
		var allianceName = item.allianceName;
		// The display name gets a suffix derived from the alliance id, for example "Name (#1)".
		allianceName = allianceName + " " + GetFromServer(item.allianceId);
        rankArr.InitActivityAllRankItemStorm(item.rank, allianceName , item.win, item, EventObjType, isSelfAlliance , _isOver);
    }

    /// <summary>
    /// Takes the first four decimal digits of the id and subtracts 1000: 100115335524585701 gives
    /// 1001, so the result is "(#1)". An id with fewer than four digits makes Substring throw.
    /// </summary>
    static string GetFromServer(long roleid)
    {
        Debug.Log("==roleid==" + roleid);
        var prefix = int.Parse(roleid.ToString().Substring(0,4));
        return "(#" + (prefix - 1000) + ")";
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
