/*
 * Drives the activity panel: it lists world-boss entries in a grid and fills four fixed activity
 * slots from the event table according to the current hour. OnEnable rebuilds the boss list and
 * subscribes to boss and activity events on the Game singleton, and OnDisable removes those
 * handlers. InitEvent and refresh reread the event table and update the slots whose events are
 * running now. Boss entries are pooled in WorldBossList: each rebuild hides them all and reuses
 * them by position, creating new ones only when more are needed.
 */
using System;
using System.Collections.Generic;

using net_pb;

using UnityEngine;

/**
@Doc
    临时策划活动界面，该界面会注册游戏内所有活动的UI事件
 */
public class ActivityUI : ComponentBase
{
    public GameObject tableOb;
    public UIScrollView scrollview;
    public GameObject Activity1;
    public GameObject Activity2;
    public GameObject Activity3;
    public GameObject Activity4;

    /// <summary>
    /// UITable on tableOb, fetched in Awake and repositioned after every event pass.
    /// </summary>
    private UITable table;
    
	GameObject titlePrefab;

	bool isStart;

    private bool fristLog = false;

    //世界BOSS
    public UIScrollView WorldBossSV;
    public UIGrid WorldBossGrid;
    GameObject WorldBossItemPrefab;
    List<WorldBossItem> WorldBossList = new List<WorldBossItem>();

    // Use this for initialization
    void Awake()
    {
        titlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true, null);
        WorldBossItemPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldBoss/WorldBossItem", false, true, true, null);

        CommonUITitleSmall childUIT = NGUITools.AddChild(gameObject, titlePrefab).GetComponent<CommonUITitleSmall>();
        childUIT.Init(ExlDataMgr.GetText(2700), ExlField_StrategyId.GetUIToStrategyId(typeof(ActivityUI).Name), true);
        table = tableOb.GetComponent<UITable>();

        // The title bar is created as a child and pushed to local z 1200, keeping its x and y.
        childUIT.gameObject.transform.localPosition = new Vector3(childUIT.gameObject.transform.localPosition.x, childUIT.gameObject.transform.localPosition.y, 1200);
    }


    #region 世界boss

    /// <summary>
    /// Any single boss update rebuilds the whole list; the info argument is not read.
    /// </summary>
    void UpdateWorldBossInfo(net_pb.PBWorldBoss info)
    {
        InitWorldBoss();
    }

    void InitWorldBoss()
    {
        int hour = Game.ActivityMgr.GetTime(1, 0);
        int minite = Game.ActivityMgr.GetTime(2, 0);
        int second = Game.ActivityMgr.GetTime(3, 0);

        // Current time as a fractional hour; e.g. 14:30:36 gives 14 + 30/60 + 36/3600 = 14.51. The
        // table's show and start values are compared against it as hours.
        float nowtime = hour + (float)minite / 60 + (float)second / 3600;

        // Every pooled entry is hidden and renamed first, so entries that AddBoss does not reuse
        // below stay hidden.
        for (int i = 0; i < WorldBossList.Count; i++)
        {
            WorldBossList[i].gameObject.name = "9999";
            WorldBossList[i].gameObject.SetActive(false);
        }

        int addnum = 0;

        // First pass adds table rows whose boss has not started yet as UnStart; rows with no data
        // at an index are skipped.
        for (int i = 0; i <= ExlDataMgr.WorldBoss.GetRowCount(); i++)
        {
            var row = ExlDataMgr.WorldBoss.GetRowByIndex(i);
            if (row == null) continue;
            int showtime = (int)row.GetRowField(ExlField_WorldBoss.ShowTime);
            int starttime = (int)row.GetRowField(ExlField_WorldBoss.StartTime);
            int endtime = (int)row.GetRowField(ExlField_WorldBoss.EndTime);
            int addtime = (int)row.GetRowField(ExlField_WorldBoss.AddTime);

            // When the show hour is not after the start hour, the window is [show, start).
            // Otherwise it wraps past midnight; e.g. show 22, start 2 adds the row at 23.0 and at
            // 1.5 but not at 10.0.
            if (showtime <= starttime)
            {
                if (nowtime >= showtime && nowtime < starttime)
                {
                    AddBoss(addnum, row, BossState.UnStart, starttime, endtime, addtime, nowtime);
                    addnum++;
                }
            }
            else
            {
                if (nowtime > showtime)
                {
                    AddBoss(addnum, row, BossState.UnStart, starttime, endtime, addtime, nowtime);
                    addnum++;
                }
                else
                {
                    if (nowtime < starttime)
                    {
                        AddBoss(addnum, row, BossState.UnStart, starttime, endtime, addtime, nowtime);
                        addnum++;
                    }
                }
            }

        }

        // Second pass adds each activity WorldBossMgr reports, after the table rows, with the
        // state it carries; its times come from the table row for its gdId, and ids with no row
        // are skipped.
        for (int i = 0; i < Game.WorldBossMgr.WorldBossActivityList.Count; i++)
        {
            var row = ExlDataMgr.WorldBoss.GetRowById(Game.WorldBossMgr.WorldBossActivityList[i].gdId);
            if (row == null) continue;
            int showtime = (int)row.GetRowField(ExlField_WorldBoss.ShowTime);
            int starttime = (int)row.GetRowField(ExlField_WorldBoss.StartTime);
            int endtime = (int)row.GetRowField(ExlField_WorldBoss.EndTime);
            int addtime = (int)row.GetRowField(ExlField_WorldBoss.AddTime);

            AddBoss(addnum, row,(BossState)Game.WorldBossMgr.WorldBossActivityList[i].state, starttime, endtime, addtime, nowtime);
            addnum++;

        }

        // Grid and scroll view are laid out once, after all entries are set.
        WorldBossGrid.Reposition();
        WorldBossSV.RepositionLate();


    }

    /// <summary>
    /// index is the running count from InitWorldBoss. Positions already in the pool are reactivated
    /// and reused; the first position past the pool creates a new item and appends it, so each
    /// item's list position stays equal to its index.
    /// </summary>
    void AddBoss(int index, ExlRow line, BossState state, int starttime, int endtime,float addtime,float thistime)
    {
        if (index < WorldBossList.Count)
        {
            if (!WorldBossList[index].gameObject.activeSelf) WorldBossList[index].gameObject.SetActive(true);
            WorldBossList[index].InitWorldBossItem(line, state, starttime, endtime, addtime, thistime);
        }
        else
        {
            GameObject go = NGUITools.AddChild(WorldBossGrid.gameObject, WorldBossItemPrefab);

            WorldBossItem wbitem = go.GetComponent<WorldBossItem>();
            wbitem.InitWorldBossItem(line, state, starttime, endtime, addtime, thistime);

            WorldBossList.Add(wbitem);
        }
    }

    #endregion

    void OnEnable()
    {
        InitWorldBoss();
        // Added on every enable and removed in OnDisable, so a disabled panel gets no updates and
        // handlers are not stacked.
        Singleton<Game>.Instance.S2CAllWorldBossActivityEve += InitWorldBoss;
        Singleton<Game>.Instance.S2CUpdateWorldBossActivityEve += UpdateWorldBossInfo;
        Singleton<Game>.Instance.OnActivityRefreshEvt += refresh;
        // fristLog is false after construction and after every OnDisable; refresh runs here only
        // when it is already true, otherwise the flag is just set.
        if (fristLog)
        {
            refresh();
        }
        else
        {
            fristLog = true;
        }
        
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CAllWorldBossActivityEve -= InitWorldBoss;
        Singleton<Game>.Instance.S2CUpdateWorldBossActivityEve -= UpdateWorldBossInfo;
        Singleton<Game>.Instance.OnActivityRefreshEvt -= refresh;
        fristLog = false;
    }
    /// <summary>
    /// 全局挂事件入口
    /// </summary>
    public void InitEvent()
    {
        AddEvent();
    }

    /// <summary>
    /// Shows each event row whose [StartHour, OverHour) range holds the current hour in the slot
    /// named by its Object field. Within the first spaceTime/60 minutes of the start hour the event
    /// is passed as not started, ending at starthour*3600 + spaceTime; later it is passed as
    /// started, ending at overhour*3600. E.g. spaceTime 600 and start 20: at 20:05 the slot gets
    /// false and 72600, at 20:15 true and overhour*3600. Slots with no matching row keep what an
    /// earlier pass set.
    /// </summary>
    void AddEvent()
    {
        var hour = Game.ActivityMgr.GetTime(1, 0);
        int minute = Game.ActivityMgr.GetTime(2, 0);
        // Arg1 of game config row 39 used as whole seconds; int.Parse throws if it is not an
        // integer.
        int spaceTime = int.Parse(ExlField_GameConfig.GetArg1(39).ToString());

        for (int i = 0; i <= ExlDataMgr.Event.GetRowCount(); i++)
        {
            var rowEvent = ExlDataMgr.Event.GetRowByIndex(i);
            if (rowEvent == null)
            {
                continue;
            }
            int type = (int)rowEvent.GetRowField(ExlField_Event.Object);
            int starthour = (int)rowEvent.GetRowField(ExlField_Event.StartHour);
            int overhour = (int)rowEvent.GetRowField(ExlField_Event.OverHour);
            if (hour >= starthour && hour < overhour)
            {
                int eventType = (int)rowEvent.GetRowField(ExlField_Event.EventType);
                if (minute < spaceTime / 60 && hour == starthour)
                {
                    ShowActivity(type, rowEvent, false, starthour * 3600 + spaceTime, eventType);
                }
                else
                {
                    ShowActivity(type, rowEvent, true, overhour * 3600, eventType);
                }
            }
        }
        table.RepositionLate();
        scrollview.RepositionLate();
    }

    void RepositionLate()
    {
        table.RepositionLate();
        scrollview.RepositionLate();
    }




    /// <summary>
    /// 显示活动内容
    /// </summary>
    void ShowActivity(int type, ExlRow line, bool started, int endtime, int eventType)
    {
        // Types 1 to 4 go to Activity1 to Activity4, each of which needs an ActivityItem
        // component; other types are ignored.
        switch (type)
        {
            case 1:
                {
                    Activity1.GetComponent<ActivityItem>().InitActivityItem(line, type, started, endtime, eventType);
                    break;
                }
            case 2:
                {
                    Activity2.GetComponent<ActivityItem>().InitActivityItem(line, type, started, endtime, eventType);
                    break;
                }
            case 3:
                {
                    Activity3.GetComponent<ActivityItem>().InitActivityItem(line, type, started, endtime, eventType);
                    break;
                }
            case 4:
                {
                    Activity4.GetComponent<ActivityItem>().InitActivityItem(line, type, started, endtime, eventType);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public void refresh()
    {
        // Used as the OnActivityRefreshEvt handler; it redoes the activity slots only and leaves
        // the boss list alone.
        AddEvent();
    }


}
