/*
 * Tracks which world server the player is on, whether it is one of the three melee worlds, and the
 * unlocked area of that world. It also tracks the phase of a cross-server activity that rotates
 * over four weekly slots. InitMeleeActivity picks the slot's row by week of year and places the
 * current hour among the row's Show, Start, End and EndShow offsets. It then sets CrossState, a
 * countdown in seconds and a local push, and calls Game.S2CCrossActivityUpdateWorld. Update ticks
 * the countdown and reruns InitMeleeActivity when it runs out, and ChangWorldPosition goes through
 * ChangerWorldServer, which also reruns it, before moving the player's point.
 */
using System;
using UnityEngine;
using net_pb;
/// <summary>
/// 名字跨服服务器管理类
/// </summary>
public class CrossServerMgr
{
    //是否跨服，
    private bool _IsCrossServer;
    private int _CurrentWorldServer;
    /// <summary>
    /// Seconds until the next phase change. Update counts it down, and a value at or below zero
    /// makes Update rerun InitMeleeActivity.
    /// </summary>
    private float _CountDowm;
    /// <summary>
    /// Bounds of the unlocked melee-world area, copied from the MeleeWorldUnlock row that
    /// ChangCrossServerWorldRange selects.
    /// </summary>
    public int Xmin ;
    public int Xmax;
    public int Ymin;
    public int Ymax;
    public bool StartChangeServer ;
    public MeleeActivityEnum CrossState;
    public ExlRow CrossServerActivityline;
    /// <summary>
    /// Start of the current activity cycle, formatted as yyyy-MM-dd HH:00:00 by InitMeleeActivity.
    /// </summary>
    public string StartTime=string.Empty;
    private PBPoint _CrossWorldpoint = new PBPoint();
    public int UnlockRange = 1;
    public bool IsCrossServer
    {
        get { return _IsCrossServer; }
        set { _IsCrossServer = value; }
    }

    public PBPoint CrossWorldpoint
    {
        get { return _CrossWorldpoint; }
        set { _CrossWorldpoint = value; }
    }
    public int CurrentWorldServer
    {
        get { return _CurrentWorldServer; }
        set { _CurrentWorldServer = value; }
    }
    public float CountDowm
    {
        get { return _CountDowm; }
        set { _CountDowm = value; }
    }
	public void Update (float interval)
    {
        // Only positive countdowns tick. At zero or below, InitMeleeActivity runs on every Update
        // until it sets a positive countdown again. It never does so when no activity row is
        // found.
        if (_CountDowm > 0)
        {
            _CountDowm -= interval;
        }
        else
        {
            InitMeleeActivity(0);
        }       
    }
    /// <summary>
    /// 推送
    /// </summary>
    public void PushMessage()
    {
        Singleton<MessageTotalMgr>.Instance.PushMessage(-127058, false);
    }
    /// <summary>
    /// 打开名字服显示界面
    /// </summary>
    public void OpenCrossServerUI(bool FromLittle = false)
    {
        var cui = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/CrossServer/CrossServerUI", (int)WindowPopType.BackgroundInteractable);
        if (cui != null)
        {
            CrossServerUI crossUi = (CrossServerUI)cui;
            crossUi.InitCrossServerUI(FromLittle);
            if (FromLittle)
            {
                WorldUIMain.Instance.SetLittleDitu(false);
            }
        }
    }

    /// <summary>
    /// 改变服务器服务器信息
    /// </summary>
    /// <param name="info"></param>
	public void ChangWorldPosition(S2CWorldPoint info)
    {
        LittleLoading.Close();
        // The server switch comes first, so the cross-server flag and activity state are
        // recomputed before the view moves.
        ChangerWorldServer(info.zone);
        if (WorldUIMain.Instance != null)
        {
            WorldUIMain.Instance.CloseAllUIPanel();
        }

        //进入跨服情景
        _CrossWorldpoint = info.point;
        if (World.Instance != null)
        {
            // Land data is removed at the old point before the role's coordinates are overwritten.
            // In the reverse order it would be removed at the new point.
            World.Instance.RemoveBuildLandData(Singleton<Game>.Instance.ClientRoleInfo.point, true);
        }
        Singleton<Game>.Instance.ClientRoleInfo.point.x = info.point.x;
        Singleton<Game>.Instance.ClientRoleInfo.point.y = info.point.y;

        if (WorldUIMain.Instance != null)
        {
            if (WorldUIMain.Instance.isInWorld)
            {
                WorldUIMain.Instance.isInWorld = false;
            }
            WorldUIMain.Instance.MoveCloud();
        }
    }
  

    /// <summary>
    /// 判断是否跨服
    /// </summary>
    public void ChangerWorldServer(int serverid)
    {
        // StartChangeServer is set here and is not cleared anywhere in this class.
        StartChangeServer = true;
        InitMeleeActivity(0);
        _CurrentWorldServer = serverid;
        // Only the three melee world zone ids count as cross-server; any other id clears the flag.
        if (serverid == (int)WorldMarchType.MeleeWorldOne || serverid == (int)WorldMarchType.MeleeWorldTwo || serverid == (int)WorldMarchType.MeleeWorldThree)
        {
            _IsCrossServer = true;
        }
        else
        {
            _IsCrossServer = false;
        }
        Game.S2CCrossWorld();
    }
    /// <summary>
    /// 根据id改变跨服信息
    /// </summary>
    /// <param name="id"></param>
  public void ChangCrossServerWorldRange(int id)
    {
        // UnlockRange takes the id even when no row matches. In that case the bounds keep their
        // old values.
        UnlockRange = id;
        bool FlagUpdate = false;
        // Rows for which GetRowByIndex returns null are skipped, and the loop stops at the first
        // row whose ID matches.
        for (int i = 0; i <= ExlDataMgr.MeleeWorldUnlock.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.MeleeWorldUnlock.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_MeleeWorldUnlock.ID) == id)
                {
                    // Only a change of Xmin triggers RefreshLockLandForRange. New Xmax, Ymin or
                    // Ymax values alone are stored without a refresh.
                    if (Xmin != (int)row.GetRowField(ExlField_MeleeWorldUnlock.Xmin))
                    {
                        FlagUpdate = true;
                    }
                    Xmin = (int)row.GetRowField(ExlField_MeleeWorldUnlock.Xmin);
                    Xmax = (int)row.GetRowField(ExlField_MeleeWorldUnlock.Xmax);
                    Ymin = (int)row.GetRowField(ExlField_MeleeWorldUnlock.Ymin);
                    Ymax = (int)row.GetRowField(ExlField_MeleeWorldUnlock.Ymax);
                    if (FlagUpdate)
                    {
                        if (World.Instance != null) World.Instance.RefreshLockLandForRange();
                    }
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 时间轴控制
    /// </summary>
    /// <param name="time"></param>
    public void InitMeleeActivity(long time = 0)
    {
        long EnterTime = 0;
        // Zero means the current server clock, in milliseconds.
        if (time == 0)
        {
            EnterTime = Game.GetServerTimeMilliseconds();
        }
        else {
            EnterTime = time;
        }

        // Any cross-server push left from an earlier run is removed before the phase is worked out
        // again.
        LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.CrossWorldServer);

        int week;
        int PastWeek;

        week = getWeeksOfYear(EnterTime);
        // The four activity rows rotate by week of year modulo 4, and PastWeek is the previous
        // slot, wrapping 0 back to 3. For example, week 13 gives slot 1 and previous slot 0, and
        // week 12 gives slot 0 and previous slot 3.
        PastWeek = week % 4 - 1;
        if (PastWeek < 0)
        {
            PastWeek = 3;
        }

        CrossServerActivityline = ExlField_MeleeWorldOpen.GetMeleeActivityLine(week % 4);
        if (CrossServerActivityline != null)
        {
            int Show = (int)CrossServerActivityline.GetRowField(ExlField_MeleeWorldOpen.Show);
            int Start = (int)CrossServerActivityline.GetRowField(ExlField_MeleeWorldOpen.Start);
            int End = (int)CrossServerActivityline.GetRowField(ExlField_MeleeWorldOpen.End);
            int EndShow = (int)CrossServerActivityline.GetRowField(ExlField_MeleeWorldOpen.EndShow);

            // CurrentWeek and CurrentTime are compared with Show, Start, End and EndShow as hour
            // offsets within the week. The countdowns multiply their differences by 3600 to get
            // seconds, and 168 is the number of hours in a week.
            int CurrentWeek = Game.ActivityMgr.GetTime(1, EnterTime);
            float CurrentTime = Game.ActivityMgr.GetThisTime(EnterTime);
            ExlRow PastRow = ExlField_MeleeWorldOpen.GetMeleeActivityLine(PastWeek);
            // PastTotal is where the previous slot's activity ends, in hours from its own week
            // start. Above 168 it runs into the current week.
            int PastTotal = PastRow == null ? 0 : (int)PastRow.GetRowField(ExlField_MeleeWorldOpen.Start) + (int)PastRow.GetRowField(ExlField_MeleeWorldOpen.End) + (int)PastRow.GetRowField(ExlField_MeleeWorldOpen.EndShow);
            // Example: a previous row with Start 100, End 72 and EndShow 24 gives 196, which is 28
            // hours into this week. At hour 10, before this row's Start, the old activity is still
            // in its End phase. The countdown is then (28 - 10) * 3600 = 64800 seconds, and the
            // push targets this row's Start.
            if (PastTotal > 168 && CurrentWeek < PastTotal - 168 && CurrentWeek < Start)//封锁时间，还没过
            {
                CrossServerActivityline = ExlField_MeleeWorldOpen.GetMeleeActivityLine(PastWeek);
                CrossState = MeleeActivityEnum.End;
                _CountDowm = (PastTotal - 168 - CurrentTime) * 3600;
                ExlRow S = ExlField_MeleeWorldOpen.GetMeleeActivityLine(week % 4);
                int LastUpdateTime = (int)S.GetRowField(ExlField_MeleeWorldOpen.Start);
                SetPushMessage(LastUpdateTime - CurrentTime);
            }
            else
            {
                // Example with Show 24, Start 48, End 72 and EndShow 24: before hour 24 the state
                // is Unshow, from 24 to 48 show, from 48 to 120 Start, and from 120 to 144 End. At
                // hour 50 the state is Start and the countdown is (120 - 50) * 3600 = 252000
                // seconds. Past hour 144 no branch runs, and the state and countdown keep their
                // earlier values.
                if (CurrentWeek < Show)//时间在解锁前
                {
                    //未开启
                    CrossState = MeleeActivityEnum.Unshow;
                    _CountDowm = (Show - CurrentTime) * 3600;
                    SetPushMessage(Start - CurrentTime);
                }
                else if (CurrentWeek < Start) //时间在可解锁
                {
                    CrossState = MeleeActivityEnum.show;
                    _CountDowm = (Start - CurrentTime) * 3600;
                    SetPushMessage(Start - CurrentTime);
                }
                else if (CurrentWeek < Start + End)//时间在解锁时间
                {
                    CrossState = MeleeActivityEnum.Start;
                    _CountDowm = (Start + End - CurrentTime) * 3600;
                    // This is the next slot, wrapping 3 to 0. Its Start plus 168 is measured from
                    // this week's start, so the push lands in the following week.
                    int WeekLost = week % 4 + 1;
                    if (WeekLost >= 4)
                    {
                        WeekLost = 0;
                    }
                    ExlRow S = ExlField_MeleeWorldOpen.GetMeleeActivityLine(WeekLost);
                    int LastUpdateTime = (int)S.GetRowField(ExlField_MeleeWorldOpen.Start);
                    SetPushMessage(LastUpdateTime + 168 - CurrentTime);
                }
                else if (CurrentWeek < Start + End + EndShow)
                {
                    // Message 1062 is pushed only when this instance itself moves from Start to
                    // End.
                    if (CrossState == MeleeActivityEnum.Start)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(1062, false);
                    }
                    CrossState = MeleeActivityEnum.End;
                    _CountDowm = (Start + End + EndShow - CurrentTime) * 3600;
                    int WeekLost = week % 4 + 1;
                    if (WeekLost >= 4)
                    {
                        WeekLost = 0;
                    }
                    ExlRow S = ExlField_MeleeWorldOpen.GetMeleeActivityLine(WeekLost);
                    int LastUpdateTime = (int)S.GetRowField(ExlField_MeleeWorldOpen.Start);
                    SetPushMessage(LastUpdateTime + 168 - CurrentTime);
                }
                // Steps back from EnterTime by the hours elapsed since Start, less 10 seconds, to
                // reach the cycle start. Everything after the first colon is then replaced, so the
                // time shows on the whole hour. The 10 seconds keep a start computed slightly
                // early from falling into the previous hour.
                StartTime = Game.FormatTime(EnterTime - (long)(((float)CurrentTime - Start) * 3600 - 10) * 1000, "yyyy-MM-dd HH:mm:ss");
                string[] timeParts = StartTime.Split(new char[] { ':' });
                if (timeParts.Length >= 2)
                {
                    StartTime = timeParts[0] + ":00:00";
                }
            }
        }
        // These overrides run after the countdown is set. Unshow is therefore forced when
        // StartCrossServer is false for the role's server or in audit mode, while Update still
        // re-evaluates on schedule.
        if (!ExlField_MeleeWorldNum.StartCrossServer(Singleton<Game>.Instance.ClientRoleInfo.serverId))
        {
            CrossState = MeleeActivityEnum.Unshow;
        }
        if (Singleton<Game>.Instance.IfInAuditService())
        {
            CrossState = MeleeActivityEnum.Unshow;
        }
        Game.S2CCrossActivityUpdateWorld();
    }
    /// <summary>
    /// 注册推送消息
    /// </summary>
    /// <param name="leftTime"></param>
    private void SetPushMessage(float leftTime)
    {
        int cvbuildlv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        // Nothing is scheduled while the CVBase level is below the limit set for cue 1063.
        if (cvbuildlv < ExlField_Cue.GetLimitLvById(1063)) return;
        // leftTime is in hours, so 2.5 gives 9,000,000 ms, which is added to the server clock.
        // Zero or negative times schedule nothing.
        long time = (long)(leftTime * 3600.0f * 1000);
        if (time > 0)
        {
            time += Game.GetServerTimeMilliseconds();
            LocalPushManager.instance.AddPushMsg(52, 1063, time, true, string.Empty);
        }

    }

    /// <summary>
    ///  当前也活动ID
    /// </summary>
    /// <returns></returns>
    public int GetCrossServerActivityId()
    {
        // Returns -1 when InitMeleeActivity found no row.
        if (CrossServerActivityline != null)
        {
            return (int)CrossServerActivityline.GetRowField(ExlField_MeleeWorldOpen.ID);
        }
        else
        {
            return -1;
        }
    }
    public int getWeeksOfYear(long time = 0)
    {
        long startTime;

        if (time == 0)
        {
            startTime = Game.GetServerTimeMilliseconds();
        }
        else
        {
            startTime = (time);
        }

        // Week number from day of year, before the GetFirstDayOfWeek adjustment: days 1 to 7 give
        // week 1, and days 8 to 14 give week 2.
        int preDays = Game.FormationDayOfYear(startTime);
        int weeks = (preDays - 1) / 7;
        weeks++;

        int firstDay = Game.GetFirstDayOfWeek(startTime);
       
        // For firstDay 7, a day that begins a seven-day block moves back one week, except in week
        // 1. For example, day 8 gives 1 instead of 2.
        if (firstDay == 7)
        {
            if ((preDays - 1) % 7 == 0 && weeks > 1)
            {
                weeks--;
            }
            return weeks;
        }

        // Otherwise, if the day's position in its block plus firstDay - 1 exceeds 7, a week is
        // added. Day 13 with firstDay 3 gives 6 + 2 = 8, so week 2 becomes 3, while day 10 gives 3
        // + 2 = 5 and stays week 2.
        int lastdays = ((preDays - 1) % 7) + 1;
        lastdays += (firstDay - 1);
        if (lastdays > 7)
        {
            weeks++;
        }


        return weeks;
    }
    /// <summary>
    /// 跨服是否开启联盟排名
    /// </summary>
    /// <returns></returns>
    public bool IfOpenAllianceRank()
    {
        // True only when the first argument of config 189 parses to 1. A non-numeric value throws.
        int IsOpen = int.Parse(ExlField_GameConfig.GetArg1(189));
        if (IsOpen == 1)
        {
            return true;
        }
        else {
            return false;
        }
    }

    public bool SendGetCorssServerTime()
    {
        // Asks the server only while the activity is in a shown phase. In Unshow it returns false
        // without sending.
        if (Game.CrossServerMgr.CrossState != MeleeActivityEnum.Unshow)
        {
            return GameSendMsg.C2SGetCrossServerTimes();
        }
        return false;

    }
}
