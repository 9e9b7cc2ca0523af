/*
 * Builds the daily-activity panel: a horizontal bar of reward boxes with a progress slider, and a
 * wrapped list of score entries shown three per row. InitActivityDaily runs on the score event. It
 * copies the manager's score list into ScoreInfoList and sums it into MyScore. It then lays out
 * pooled ActiveDailyScoreItem boxes and sets the slider and scroll positions. The box event reruns
 * only InitScoreAndProgress with the stored MyScore. FristInit makes the first call reset clipping
 * instead of refreshing rows.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;
/// <summary>
/// 活动积分主面板
/// </summary>
public class ActiveDailyUI : ComponentBase
{
    /// <summary>
    /// 积分进度条滚动 控件
    /// </summary>
    public UIScrollView ScoreSV;

    /// <summary>
    /// 存放积分进度条物体
    /// </summary>
    public GameObject ScoreParent;

    /// <summary>
    /// 积分领取滚动 控件
    /// </summary>
    public UIScrollView DetailSV;

    /// <summary>
    /// 存放活动领取物体
    /// </summary>
    GameObject DetailTable;

    /// <summary>
    /// 进度条背景
    /// </summary>
    public UISprite SliderWidespr;

    /// <summary>
    /// 我的积分值
    /// </summary>
    public UILabel MyScoreLab;

    /// <summary>
    /// 结束倒计时
    /// </summary>
    public UILabel RefreshLab;

    /// <summary>
    /// 积分进度条控件
    /// </summary>
    public UISlider Progress;

    /// <summary>
    /// Fixed row objects; InitActivityDaily shows only as many as the score entries fill, three per
    /// row.
    /// </summary>
    public GameObject[] Rows;

    /// <summary>
    /// 活动积分物体
    /// </summary>
    public ActiveDailyGetThreeItem[] ThreeItems;

    /// <summary>
    /// Pool of box items in creation order; inactive entries are reused before new ones are made.
    /// The zero marker at the bar's start is not in it.
    /// </summary>
    List<ActiveDailyScoreItem> ScoreList = new List<ActiveDailyScoreItem>();
    List<ActiveDailyGetItem> GetItemList = new List<ActiveDailyGetItem>();

    public UIWrapContent wrapcontent;
    GameObject ScoreItemPrefab;

    GameObject GetScorePrefab;

    /// <summary>
    /// 本来的值
    /// </summary>
    string YellowText = "[ffef6b]";

    string BlueText = "[bacae6]";

    /// <summary>
    /// 倒计时
    /// </summary>
    float CountDown;

    /// <summary>
    /// 我的积分
    /// </summary>
    int MyScore;

    /// <summary>
    /// Working copy of the manager's score entries, cleared and rebuilt by every AddScoreInfoList
    /// call.
    /// </summary>
    List<PBIntKeyValue> ScoreInfoList = new List<PBIntKeyValue>();


    bool FristInit = true;

    UIScrollView uiScrollView;

    void Awake()
    {
        ScoreItemPrefab = GameAssetCache.LoadPrefab("Prefabs/ActiveDaily/ActiveDailyScoreItem", false) as GameObject;
        GetScorePrefab = GameAssetCache.LoadPrefab("Prefabs/ActiveDaily/ActiveDailyGetItem", false) as GameObject;

        DetailTable = wrapcontent.gameObject;
        uiScrollView = DetailTable.transform.parent.GetComponent<UIScrollView>();
    }
    void Update()
    {
        // The countdown stops once it reaches zero or just below, but the label is still rewritten
        // every frame.
        if (CountDown > 0)
            CountDown -= RealTime.deltaTime;
        RefreshLab.text = BlueText + 
            string.Format(ExlDataMgr.GetText(2000235), YellowText + DateTimeExtend.ToSmartTimeFormatString((int)CountDown) + " [-]");
    }
    void OnEnable()
    {
        // Subscribed only while enabled, so a hidden panel ignores score and box updates.
        Singleton<Game>.Instance.ActiveDailyScoreEve += InitActivityDaily;
        Singleton<Game>.Instance.ActiveDailyBoxEve += InitScoreAndProgress;

        wrapcontent.onInitializeItem += InitGetItem;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.ActiveDailyScoreEve -= InitActivityDaily;
        Singleton<Game>.Instance.ActiveDailyBoxEve -= InitScoreAndProgress;

        wrapcontent.onInitializeItem -= InitGetItem;
    }

    /// <summary>
    /// 初始化每个WrapContent
    /// </summary>
    void InitWrapContent()
    {
        AddScoreInfoList();
        if (wrapcontent)
        {
            for (int i = 0; i < ThreeItems.Length; i++)
            {
                // Only visible rows are refreshed here; rows the wrap content keeps inactive are
                // filled through InitGetItem when it reuses them.
                if (ThreeItems[i].gameObject != null && ThreeItems[i].gameObject.activeSelf)
                    ThreeItems[i].RefreshByIndex(ScoreInfoList);
            }
        }

    }
    void AddScoreInfoList()
    {
        if (ScoreInfoList.Count > 0)
        {
            ScoreInfoList.Clear();
        }
        if (ScoreInfoList.Count == 0)
        {
            if (Singleton<Game>.Instance.IfInAuditService())
            {
                for (int i = 0; i < Game.ActiveDailyMgr.ScoreList.Count; i++)
                {
                    var id = Game.ActiveDailyMgr.ScoreList[i].key;
                    // Under the audit service a fixed set of key ranges is dropped, which shifts
                    // every later entry to another row and column.
                    if ((id >= 155 && id <= 159) || (id >= 36 && id <= 40) || (id >= 105 && id <= 109)) continue;
                    ScoreInfoList.Add(Game.ActiveDailyMgr.ScoreList[i]);
                }
            }
            else
            {
                ScoreInfoList.AddRange(Game.ActiveDailyMgr.ScoreList);
            }
        }
    }

    /// <summary>
    /// 初始化领取物物体
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wapindex"></param>
    /// <param name="realindex"></param>
    void InitGetItem(GameObject go, int wapindex, int realindex)
    {
        AddScoreInfoList();
        ActiveDailyGetThreeItem cs = go.GetComponent<ActiveDailyGetThreeItem>();
        cs.SetFree();

        // The wrap content runs from minIndex, which is negative, up to maxIndex 0, so realindex
        // is 0, -1, -2 and so on; negating it gives the row number. With 10 entries, row 3 gets
        // only entry 9.
        int index = -realindex;
        if (index < 0)
            return;
        if (ScoreInfoList.Count > index * 3)
        {
            // Only the first entry of a row also passes its position in the list.
            cs.InitDailyGetItems(ScoreInfoList[index * 3], index * 3);
        }

        if (ScoreInfoList.Count > index * 3 + 1)
        {
            cs.InitDailyGetItems(ScoreInfoList[index * 3 + 1]);
        }

        if (ScoreInfoList.Count > index * 3 + 2)
        {
            cs.InitDailyGetItems(ScoreInfoList[index * 3 + 2]);
        }
    }

    /// <summary>
    /// 初始化面板内容
    /// </summary>
    public void InitActivityDaily()
    {

        AddScoreInfoList();

        CountDown = Game.ActiveDailyMgr.CountDown;

        InitGetScore();

        InitScoreBox();

        FristInit = false;

        InitScoreAndProgress();

        InitSV();

        // Ceiling division: 10 entries need 4 rows, 9 entries need 3.
        int rownum = ScoreInfoList.Count / 3;
        if (ScoreInfoList.Count % 3 != 0)
        {
            rownum++;
        }
        for (int i = 0; i < Rows.Length; i++)
        {
            if (Rows[i] != null)
            {
                if (i < rownum)
                {
                    Rows[i].SetActive(true);
                }
                else
                {
                    Rows[i].SetActive(false);
                }
            }
        }

        //此处是打开ScroView需要refresh，不然可能会吞触摸
        Invoke("UpdateList", 0.1f);
    }

    void UpdateList()
    {
        ScoreSV.panel.Refresh();
        DetailSV.panel.Refresh();
    }

    /// <summary>
    /// 初始化箱子列表
    /// </summary>
    void InitScoreBox()
    {
        // The zero marker is created once, while the parent is still empty, at the bar's left end.
        if (ScoreParent.transform.childCount == 0)
        {
            var emptyitem = NGUITools.AddChild(ScoreParent, ScoreItemPrefab);
            emptyitem.transform.localPosition = new Vector3(-280, -20, 0);
            var em = emptyitem.GetComponent<ActiveDailyScoreItem>();
            em.InitEmptyBox();
        }

        for (int i = 0; i < ScoreList.Count; i++)
        {
            if (ScoreList[i].gameObject.activeSelf)
                ScoreList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i <= Game.ActiveDailyMgr.BoxList.Count - 1; i++)
        {
            var item = ActiveDailyScoreItemObj();
            // Boxes sit 112 units apart, starting one slot right of the marker: box 0 at -153, box
            // 1 at -41.
            item.gameObject.transform.localPosition = new Vector3((-265 + 112 * (i + 1)), -20, 0);
            item.InitScoreItem(Game.ActiveDailyMgr.BoxList[i]);
        }

        // Up to five boxes fit the default 604-wide background with scrolling off. Beyond that the
        // background grows, e.g. 6 boxes give 112*6+44 = 716.
        if (Game.ActiveDailyMgr.BoxList.Count <= 5)
        {
            SliderWidespr.width = 604;
            ScoreSV.enabled = false;
        }
        else
        {
            ScoreSV.enabled = true;
            SliderWidespr.width = 112 * Game.ActiveDailyMgr.BoxList.Count + 44;
        }

        if (FristInit)
            ScoreSV.ResetClipping();

    }

    /// <summary>
    /// 获取积分活动物体,积分和活动的ScrollView共用一个
    /// </summary>
    /// <returns></returns>
    ActiveDailyScoreItem ActiveDailyScoreItemObj()
    {
        // Reuses the first inactive pooled item, otherwise instantiates one under ScoreParent and
        // appends it.
        for (int i = 0; i < ScoreList.Count; i++)
        {
            if (!ScoreList[i].gameObject.activeSelf)
            {
                ScoreList[i].gameObject.SetActive(true);
                return ScoreList[i];
            }
        }

        GameObject go = NGUITools.AddChild(ScoreParent, ScoreItemPrefab);

        ActiveDailyScoreItem dailyitem = go.GetComponent<ActiveDailyScoreItem>();

        ScoreList.Add(dailyitem);

        return dailyitem;
    }

    void InitGetScore()
    {
        MyScore = 0;

        // Rows are indexed from 0 down to minIndex: 9 entries give minIndex -2 (3 rows), 10 give
        // -3 (4 rows).
        wrapcontent.maxIndex = 0;
        if (ScoreInfoList.Count % 3 == 0)
        {
            wrapcontent.minIndex = 1 - (ScoreInfoList.Count / 3);
        }
        else
        {
            wrapcontent.minIndex = 0 - (ScoreInfoList.Count / 3);
        }

        for (int i = 0; i < ScoreInfoList.Count; i++)
        {
            // The player's score is the sum of all entry values in ScoreInfoList.
            MyScore += ScoreInfoList[i].value;
        }

        if (FristInit)
            DetailSV.ResetClipping();
        else
            InitWrapContent();
    }
    void InitScoreAndProgress()
    {
        MyScoreLab.text = GameCoinUtil.ToQianFenHaoString(MyScore);

        int mintarget = 0, maxtarget = 0;

        // Walks the boxes in order. Each reached box is refreshed as claimable and becomes the
        // lower bound, and the first unreached box places the slider inside its segment. With
        // targets 100, 200, 300, 400 and a score of 250, the walk stops at i=2: 2/4 + 1/4*(50/100)
        // = 0.625. Reaching the last box sets the slider to 1.
        for (int i = 0; i < ScoreList.Count; i++)
        {
            if (MyScore >= ScoreList[i].TargetScore)
            {
                mintarget = ScoreList[i].TargetScore;
                ScoreList[i].RefreshBox(2);
                if (i + 1 < ScoreList.Count)
                {
                    maxtarget = ScoreList[i + 1].TargetScore;
                }
                else
                {
                    Progress.value = 1;
                    return;
                }
            }
            else
            {
                maxtarget = ScoreList[i].TargetScore;

                Progress.value = ((float)i / ScoreList.Count) + (((float)1 / ScoreList.Count)) * ((MyScore - mintarget) / (float)(maxtarget - mintarget));
                return;
            }
        }
    }

    void InitSV()
    {
        for (int i = 0; i < ScoreList.Count; i++)
        {
            if (ScoreList[i].State != 1)
            {
                // Scrolls the bar to the first box not yet opened, or to the end when every box is
                // opened.
                ScoreSV.SetDragAmount(i / (float)ScoreList.Count, 0, false);
                return;
            }

        }
        ScoreSV.SetDragAmount(1, 0, false);
    }

    /// <summary>
    /// 刷新活动状态
    /// </summary>
    public void RefreshGetItem()
    {
        for (int i = 0; i < GetItemList.Count; i++)
        {
            GetItemList[i].Refresh(0);
        }
    }
}
