/*
 * Shows a scrollable full-server ranking for several activity kinds, together with the player's
 * own rank, a countdown and photos requested as the list scrolls. One of the three public Init
 * methods sets the mode (EventObjType, FromPayActivity, MaxCount and the texts) and starts the
 * SetCountDown coroutine. Rankings reach ShowRankList either directly or through the server events
 * subscribed in Start. ShowRankList fills pooled ActivityAllRankItem rows from Getitem, caches
 * cross-server pages by Page, and ends by calling OnMove, which requests photos for the 20-row
 * page at the scroll position. When the countdown ends the window closes, except in pay-activity
 * mode, where a fixed text is shown instead.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using net_pb;

public class ActivityAllRankDetailNew : ComponentBase {


    #region  界面相关


    public UILabel title;

    public UIScrollView SV;

    public UITable table;
    

    //我的排名
    public UILabel MyRankLabel;

    //我的得分
    public UILabel MyScore;

    //倒计时
    public UILabel TimeLeftLabel;


    /// <summary>
    /// GetEventRankPage reads PlaceXY on this to choose between the next and the previous
    /// cross-server page.
    /// </summary>
    public SpringPanel Sp;

    #endregion

    #region  私有变量

    /// <summary>
    /// 时间缩
    /// </summary>
    private string timeAfterStr = string.Empty;
    #region Cross 
    //0 跨服军团战 1 跨服争霸 2 英雄之战 3 军团 4 争霸 5 远征 6 派遣 7 悬赏 8 矿点战 9 抢粮 12跨服活动 13 跨服军团PVE  14 活动大厅内支线活动（付费）
    private int EventObjType;

    /// <summary>
    /// Each incoming page response in GetRankPage is compared with this, and every cross-server
    /// page request sends it; InitMiracleAllRankDetail fixes it at 13.
    /// </summary>
    private int eventId;
    /// <summary>
    /// Holds the page now shown, counted from 1 once a list is displayed. It keys PageAndRecordDic
    /// and offsets displayed ranks by (Page - 1) * CountInPage.
    /// </summary>
    private int Page;

    private GameObject Child;

    /// <summary>
    /// True only between InitPayActivityRank and OnDisable. It turns off page caching and
    /// cross-server paging, and makes an expired countdown show a text instead of closing the
    /// window.
    /// </summary>
    private bool FromPayActivity;

    //页数
    private int ItemcountInPage;

    //最大的条数
    private int MaxCount = 300;

    /// <summary>
    /// Page indexes whose photos OnMove has already requested for the current list; ShowRankList
    /// clears it so that a new list asks again.
    /// </summary>
    private List<int> listSendIds = new List<int>();

    private const int CountInPage = 20;
    /// <summary>
    /// Height of one row, measured from the first row Getitem creates; it is 0 until then.
    /// </summary>
    private float itemHeight;

    /// <summary>
    /// Pool of created rows. Setfalse hides them and Getitem revives them in order; they are never
    /// destroyed here.
    /// </summary>
    private List<ActivityAllRankItem> ItemList = new List<ActivityAllRankItem>();



    /// <summary>
    /// Role ids of the shown rows in display order, taken only from rows with a role id above 0;
    /// OnMove slices it into 20-id photo requests.
    /// </summary>
    private List<long> listPhotsRoleIds = new List<long>();

    //根据页数 得到排行榜
    private Dictionary<int, List<PBRanker>> PageAndRecordDic = new Dictionary<int, List<PBRanker>>();
    #endregion

    #endregion

    /// <summary>
    /// These handlers stay subscribed while the object is disabled, which is why GetRankPage and
    /// ShowScoreActivityAllRank check activeSelf first.
    /// </summary>
    private void Start() {
        Game.Instance.CrossEventRankPageEve += GetRankPage;       //跨服活动排行
        Game.Instance.S2CScoreActivityAllRankEve += ShowScoreActivityAllRank;   //付费活动 排行榜
        SV.panel.onClipMove = OnMove;
    }

    void OnDestroy() {
        Game.Instance.CrossEventRankPageEve -= GetRankPage;
        Game.Instance.S2CScoreActivityAllRankEve -= ShowScoreActivityAllRank;
    }

    /// <summary>
    /// Resets pay-activity mode and drops the cached pages, so the next opening starts from a new
    /// server list.
    /// </summary>
    private void OnDisable() {
        FromPayActivity = false;
        if (PageAndRecordDic.Count != 0) {
            PageAndRecordDic.Clear();
        }
    }

    
    /// <summary>
    /// Maps the panel's vertical clip offset to a 20-row page and asks the server, once per page,
    /// for the photos of those players; the request is skipped while IfInAuditService is true.
    /// </summary>
    private void OnMove(UIPanel panel) {
        tempY = panel.clipOffset.y;
        int index = Mathf.Abs(Mathf.CeilToInt(tempY / itemHeight));
        // Adding 10 switches to the next page once the view passes the middle of the current one.
        // With itemHeight 50, an offset of -450 gives index 9 and page 0, while -550 gives index
        // 11 and page 1, which covers entries 20 to 39 of listPhotsRoleIds.
        int pageIndex = (index + 10)/CountInPage;
        // The page is marked as sent before its ids are collected, so a page past the end of the
        // list is not checked again until ShowRankList clears the set.
        if (listSendIds.Contains(pageIndex)) return;
        listSendIds.Add(pageIndex);
        int startIndex = pageIndex*CountInPage;
        int endIndex = (pageIndex + 1)*CountInPage;
        tempRoleIds.Clear();
        for (var index1 = startIndex; index1 < endIndex; index1++) {
            if (index1 < listPhotsRoleIds.Count) {
                tempRoleIds.Add(listPhotsRoleIds[index1]);
            }
        }
        if (tempRoleIds.Count == 0) return;
        if (!Singleton<Game>.Instance.IfInAuditService()) {
            GameSendMsg.C2SGetUploadPhotos(3, Singleton<Game>.Instance.ClientRoleInfo.role_id, tempRoleIds);
        }
    }
    
    private float tempY;
    private List<long> tempRoleIds = new List<long>(); 
    #region 公共方法

    /// <summary>
    /// 日常活动全服排行榜
    /// </summary>
    /// <param name="activityname"></param>
    /// <param name="activityrankList"></param>
    /// <param name="EventObjType"></param>
    /// <param name="eventId"></param>
    /// <param name="countdown"></param>
    /// <param name="myrank"></param>
    public void InitActivityAllRankDetail(string activityname, List<PBRanker> activityrankList, int EventObjType, int eventId, double countdown, int myrank) {
        // Page starts at 0 so that the first step, either the Page++ below or the one inside
        // GetEventRankPage, makes it 1.
        Page = 0;
        title.text = ExlDataMgr.GetText(2000673);
        timeAfterStr = ExlDataMgr.GetText(2745);
        this.EventObjType = EventObjType;
        this.eventId = eventId;
        Setfalse();
        ItemcountInPage = CountInPage;
        // Cross-server kinds ignore the passed list and fetch page 1 from the server; other kinds
        // show the passed list as page 1. Setting ItemcountInPage to a full page beforehand lets
        // GetEventRankPage send that first request.
        if (EventObjType > 10) {  
            GetEventRankPage();  //跨服活动
        } else {
            Page++;
            ShowRankList(activityrankList);
        }
        var myranklabel = ExlDataMgr.GetText(3403) + ":";
        if (EventObjType == 3 || EventObjType == 13) {
            myranklabel = ExlDataMgr.GetText(3404) + ":";
        }
        string rank = string.Empty;
        // myrank arrives 0-based, so 4 is shown as 5. With a configured maximum of 300, a value of
        // 300 becomes 301 and is shown as 300+.
        myrank += 1;
        MaxCount = int.Parse(ExlField_GameConfig.GetArg1(191));
        if (myrank > MaxCount) {
            rank = MaxCount + "+";
        } else {
            rank = myrank.ToString();
        }
        MyRankLabel.text = myranklabel + rank;
        MyScore.text = string.Empty;
        // Stopping earlier coroutines keeps only one countdown running when the window is set up
        // again.
        StopAllCoroutines();
        StartCoroutine(SetCountDown(countdown));
    }


    /// <summary>
    /// 付费日常活动排名
    /// </summary>
    /// <param name="payactivityid"></param>
    /// <param name="myscore"></param>
    /// <param name="myrank"></param>
    /// <param name="maxrank"></param>
    public void InitPayActivityRank(int payactivityid, int myscore, int myrank, int maxrank) {
        // The ranking itself arrives later through ShowScoreActivityAllRank, in answer to the
        // request sent at the end of this method.
        FromPayActivity = true;
        EventObjType = 0;
        title.text = ExlDataMgr.GetText(2741);
        timeAfterStr = ExlDataMgr.GetText(2745);
        Setfalse();
        StopAllCoroutines();
        // maxrank only caps the displayed own rank; the number of rows is not limited by it here.
        MaxCount = maxrank;
        var myranklabel = ExlDataMgr.GetText(3403) + ":";
        string rank = string.Empty;
        // A score below the activity's limit from ExlField_PromotePayNew shows text 2000854 in
        // place of a rank, whatever myrank is.
        if(myscore < ExlField_PromotePayNew.GetLimitCostRank(payactivityid)) {
            MyRankLabel.text = ExlDataMgr.GetText(2000854);
        } else if(myrank > MaxCount) {
            rank = MaxCount + "+";
            MyRankLabel.text = myranklabel + rank;
        } else {
            rank = myrank.ToString();
            MyRankLabel.text = myranklabel + rank;
        }
        MyScore.text = ExlDataMgr.GetText(2000632) + ":" + GameCoinUtil.ToQianFenHaoString(myscore);
        StopAllCoroutines();
        double countdown = Game.PayMsg.GetScoreActivityCountdown();
        StartCoroutine(SetCountDown(countdown));   
        LittleLoading.Open(3);
        GameSendMsg.C2SScoreActivityAllRank(payactivityid);
    }


    /// <summary>
    /// 奇迹联盟排行
    /// </summary>
    /// <param name="miraclerankList"></param>
    /// <param name="countdown"></param>
    /// <param name="myrank"></param>
    public void InitMiracleAllRankDetail(List<PBRanker> miraclerankList, double countdown, int myrank, int titleId) {
        // This mode uses fixed values: eventId 13 and EventObjType 15. ShowRankList treats 15 like
        // the alliance kinds and numbers its rows from 1 with no page offset.
        var EVENTID = 13;
        var TYPE = 15;
        Page = 0;
        title.text = ExlDataMgr.GetText(titleId);
        timeAfterStr = ExlDataMgr.GetText(2745);
        EventObjType = TYPE;
        eventId = EVENTID;
        Setfalse();
        ItemcountInPage = CountInPage;
        ShowRankList(miraclerankList);
        string rank = string.Empty;
        // Without an alliance, the own-rank label gets a translated text; otherwise ranks outside
        // 1 to 100 show as 100+.
        if(!Game.AlliancesMgr.AllianceState ||Game.AlliancesMgr.AllianceInfo == null ) {
            MyRankLabel.text = ExlDataMgr.GetTranslation("{1712511}");
        } else {
            var myranklabel = ExlDataMgr.GetText(3404) + ":";
            MaxCount = 100;
            if(myrank < 1 || myrank > MaxCount) {
                rank = MaxCount + "+";
            } else {
                rank = myrank.ToString();
            }
            MyRankLabel.text = myranklabel + rank;
        }

        StopAllCoroutines();
        
        // y is the scroll fraction that SetCountDown applies: rank 30 in a list of 100 gives 0.3.
        // Ranks up to 6 pass 2, and any fraction above 1 (a rank beyond the list, or an empty list
        // giving infinity) also leaves the scroll position alone.
        if(myrank > 6) {
            StartCoroutine(SetCountDown(countdown, (float) myrank/miraclerankList.Count, true));
        } else {
            StartCoroutine(SetCountDown(countdown,2,true));
        }
    }
    #endregion

    /// <summary>
    /// 设置倒计时
    /// </summary>
    /// <param name="countdown"></param>
    /// <returns></returns>
    IEnumerator SetCountDown(double countdown,float y= 2, bool isMiracleLeague = false) {
        // A drag amount is applied only for fractions up to 1; the default of 2 turns it off.
        bool isSetDragAmount = y > 1 ? false : true;
        int index = 0;
        // Normal modes loop until the countdown reaches 0. The miracle league mode keeps looping
        // after that, showing text 2001045, until MiracleLeagueMgr.GetMLShowCd for the server time
        // turns negative.
        while ((countdown > 0 && !isMiracleLeague) || isMiracleLeague) {
            countdown -= RealTime.deltaTime;
            // The shown seconds are rounded up: 59.4 remaining displays as 60.
            TimeLeftLabel.text = string.Format(timeAfterStr, DateTimeExtend.ToSmartTimeFormatString((int)countdown + 1));

            if (isMiracleLeague && countdown <= 0) {
                TimeLeftLabel.text = ExlDataMgr.GetText(2001045);
                if(Game.MiracleLeagueMgr.GetMLShowCd(Game.GetServerTimeMilliseconds()) < 0) {
                    break;
                }
            }
            yield return 0;
            index++;
            // The drag is applied once, on the third frame after the countdown starts, and only in
            // the miracle league mode (EventObjType 15).
            if(EventObjType == 15 && index == 3 && isSetDragAmount) {
                Debug.Log("==SetDragAmount==" + y.ToString("000000"));
                isSetDragAmount = false;
                SV.SetDragAmount(0, y, false);
            }
            
        }
        // Reached when the loop ends; outside pay-activity mode the whole window is closed through
        // WorldUIMain.
        if (!FromPayActivity) {
            
            CloseWindows();
        } else {
            TimeLeftLabel.text = ExlDataMgr.GetText(2000857);
        }

        yield break;
    }

    /// <summary>
    /// 获取跨服排行榜
    /// </summary>
    private void GetEventRankPage() {
        // Pages only step forward or back by one. A cached page is shown at once; otherwise the
        // server is asked and the answer arrives in GetRankPage.
        if (FromPayActivity) return;

        if (EventObjType > 10) {

            // A PlaceXY result of 0 or below moves to the next page; any other result moves to the
            // previous one.
            if (Sp.PlaceXY() <= 0) {
                Page++;

                if (PageAndRecordDic.ContainsKey(Page)) {
                    ShowRankList(PageAndRecordDic[Page]);
                    return;
                }

                // A next page is requested only when the last shown page was full (20 rows); after
                // a shorter or empty page, Page is stepped back again.
                if (ItemcountInPage >= CountInPage) {
                    GameSendMsg.C2SGetCrossServerEventRankPage(eventId, Page);
                    LittleLoading.Open(3);
                } else {
                    Page--;
                }

            } else {
                if (Page <= 1)
                    return;
                Page--;
                if (PageAndRecordDic.ContainsKey(Page)) {
                    ShowRankList(PageAndRecordDic[Page]);
                } else {
                    GameSendMsg.C2SGetCrossServerEventRankPage(eventId, Page);
                    LittleLoading.Open(3);
                }
            }
        }
    }

    /// <summary>
    /// 设置所有显示项 为隐藏
    /// </summary>
    private void Setfalse() {
        for (int j = 0; j < ItemList.Count; j++) {
            if (ItemList[j].gameObject.activeSelf) ItemList[j].gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 获取更多的排行榜
    /// </summary>
    /// <param name="info"></param>
    private void GetRankPage(S2CCommonRanking info) {
        // Responses are dropped while the window is inactive. Responses for another eventId are
        // dropped after the loading indicator has been closed.
        if (!gameObject.activeSelf)
            return;
        LittleLoading.Close();
        if (info.eventId != eventId)
            return;

        ShowRankList(info.ranking);
    }




    /// <summary>
    /// Pay-activity rankings arrive as one list, so Page is fixed at 1 and ranks start from 1;
    /// FromPayActivity keeps this list out of the page cache.
    /// </summary>
    private void ShowScoreActivityAllRank(S2CCommonRanking info) {
        if (!gameObject.activeSelf)
            return;
        Setfalse();
        LittleLoading.Close();
        Page = 1;

        ShowRankList(info.ranking);
    }



    /// <summary>
    /// 排行榜展现
    /// </summary>
    /// <param name="activityrankList"></param>
    private void ShowRankList(List<PBRanker> activityrankList) {
        // A null or empty list leaves the current rows on screen. An empty one still sets
        // ItemcountInPage to 0, which stops further next-page requests.
        if (activityrankList == null) return;

        //跨服显示缓存机制
        ItemcountInPage = activityrankList.Count;
        if (ItemcountInPage == 0)
            return;

        //列表缓存
        if (!FromPayActivity && !PageAndRecordDic.ContainsKey(Page)) {
            // Only the first list stored for a Page is kept; later lists for the same page are
            // shown but not cached.
            PageAndRecordDic.Add(Page, activityrankList);
        }
        Setfalse();
        var tempRoleIds = new List<long>();
        int rank = 1;
        for (int j = 0; j < activityrankList.Count; j++) {
            var item = activityrankList[j];
            bool isMyRank = false;
            // Alliance kinds (3, 13, 15) mark the player's alliance row, and only when the player
            // is in an alliance. Other kinds mark the player's own role and collect role ids for
            // photo requests.
            if (EventObjType == 3 || EventObjType == 13 || EventObjType == 15) { //军团
                if (Game.AlliancesMgr.AllianceState) {
                    isMyRank = (Game.AlliancesMgr.AllianceInfo.id == item.allianceId) ? true : false;
                }
            } else {
                isMyRank = (Singleton<Game>.Instance.ClientRoleInfo.role_id == item.role_id) ? true : false;
                if (item.role_id > 0) {
                    tempRoleIds.Add(item.role_id);
                }
            }
            ActivityAllRankItem ThisItem = Getitem();
            var playername = item.role_name;
            if (EventObjType == 13 || EventObjType == 3 || EventObjType == 15) {
                playername = item.aliance_name;
            }
            // An alliance tag is put in front in parentheses, so tag ABC and name Bob become
            // (ABC)Bob.
            if (!string.IsNullOrEmpty(item.aliance_tag)) {
                playername = "(" + item.aliance_tag + ")" + playername;
            }
            // Cross-server kinds append a server marker from GetFromServer. It is built from the
            // alliance id for 13 and 15 and from the role id otherwise.
            if (EventObjType > 10) {
                if (EventObjType == 13 || EventObjType == 15) {
                    playername = playername + " " + GetFromServer(item.allianceId);
                } else {
                    playername = playername + " " + GetFromServer(item.role_id);
                }
            }
            if (EventObjType == 15) {
                //还没得到PB协议中的排行 先用 index
                ThisItem.InitActivityAllRankItem(rank, playername, item.value, item, EventObjType, isMyRank);
            } else {
                // Page 2 shows ranks 21 to 40.
                ThisItem.InitActivityAllRankItem(rank + ((Page - 1) * CountInPage), playername, item.value, item, EventObjType, isMyRank);
            }
            rank += 1;
        }
        table.Reposition();
        SV.RepositionLate();
        // The photo bookkeeping is reset before OnMove, so the page at the current scroll position
        // is requested for the new rows.
        listSendIds.Clear();
        listPhotsRoleIds.Clear();
        listPhotsRoleIds.AddRange(tempRoleIds);
        OnMove(SV.panel);
    }


    /// <summary>
    /// Returns the first hidden pooled row after making it active, or instantiates a new one under
    /// the table. Rows are reused only after Setfalse has hidden them.
    /// </summary>
    private ActivityAllRankItem Getitem() {
        if (Child == null) {
            Child = GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityAllRankItem") as GameObject;
        }
        for (int j = 0; j < ItemList.Count; j++) {
            if (!ItemList[j].gameObject.activeSelf) {
                ItemList[j].gameObject.SetActive(true);
                return ItemList[j];
            }
        }

        GameObject Obj = NGUITools.AddChild(table.gameObject, Child);
        var script = Obj.GetComponent<ActivityAllRankItem>();
        ItemList.Add(script);
        if (itemHeight == 0) {
            var bound = NGUIMath.CalculateRelativeWidgetBounds(script.transform);
            itemHeight = bound.size.y;
        }
        return script;
    }
    /// <summary>
    /// Takes the first four digits of the id and subtracts 1000: id 1023456789 gives 1023 and
    /// returns (#23).
    /// </summary>
    private static string GetFromServer(long roleid) {
        Debug.Log("==roleid==" + roleid);
        var str = roleid.ToString().Substring(0, 4);
        var i = int.Parse(str);
        return "(#" + (i - 1000).ToString() + ")";
    }
    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void CloseWindows() {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

}
