/*
 * Tracks the league activity timeline and turns it into a LeagueMatchState. GetActivityRow picks
 * the current and next cycle rows for the current server by finding the row whose start to
 * end-plus-ranking-show window contains server time. The S2CBattleTop overload of SetCurrentRow
 * picks them instead by matching the message's cycle id. SetCurrentRow(current, next) then resets
 * and derives every timestamp, taking the sign-up times from the earliest unfinished sign-up
 * window. RefeshState and the countdown getters reload the rows once a boundary has passed;
 * otherwise they only recompute the state from the stored millisecond timestamps.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// 联赛活动时间bean类
/// </summary>
public class LeagueMatchBean
{
    /// <summary>
    /// 当前活动的状态
    /// </summary>
    private LeagueMatchState activityState;
    /// <summary>
    /// 活动开始时间
    /// </summary>
    private long battleStarTime;
    /// <summary>
    /// 活动结束时间
    /// </summary>
    private long battleEndTime;
    /// <summary>
    /// 报名开始时间
    /// </summary>
    private long signStartTime;
    /// <summary>
    /// 报名结束时间
    /// </summary>
    private long signEndTime;
    /// <summary>
    /// 排位圣典活动展示结束时间
    /// </summary>
    private long showEndTime;
    /// <summary>
    /// 本阶段活动结束时间
    /// </summary>
    private long AllBattleEndTime;
    /// <summary>
    /// 下个活动开始时间
    /// </summary>
    private long nextBattleStartTime;

    /// <summary>
    /// Display copies of the timestamps. They are emptied when no row is loaded, and the sign-up
    /// strings are filled only when an unfinished sign-up window is found.
    /// </summary>
    private string battleStartTimeStr;
    private string battleEndTimeStr;
    private string signStartTimeStr;
    private string signEndTimeStr;

    /// <summary>
    /// BattleRank of the current cycle row, or 0 when none is loaded. It keys the sign-up windows
    /// and the ranking show duration.
    /// </summary>
    private int Id;

    /// <summary>
    /// 最多可报名次数
    /// </summary>
    private int maxSignCount;

    /// <summary>
    /// Null until the first load, or when no row matched. RefeshState treats null as needing a
    /// reload.
    /// </summary>
    private ExlRow activityRow;

    /// <summary>
    /// 服务器上的赛季Id
    /// </summary>
    private int serverSeasonId;
    /// <summary>
    /// The race course fields are set only by the S2CBattleTop overload and are zeroed by every
    /// SetCurrentRow(current, next).
    /// </summary>
    private int raceCourseId;
    private long raceCourseStartTime;
    private long raceCourseEndTime;
    /// <summary>
    /// Copy of battleEndTime. It is the lower bound of the waiting-for-race-course window in
    /// GetNewState.
    /// </summary>
    private long paiweisaiEndTime;
    /// <summary>
    /// Battle time ids of the sign-up window chosen by ReadSignTime, the only place that sets them.
    /// </summary>
    private int[] signupIds;
    /// <summary>
    /// Sign-up windows for the current Id. ReadSignTime scans them from the end toward the start.
    /// </summary>
    private List<LeagueMatchTimeBean> battleTimeRowList;

    public LeagueMatchBean()
    {

    }

    /// <summary>
    /// Returns true when the cycle rows were reloaded, which also recomputes the state, and false
    /// when only the state was recomputed. A reload happens when nothing is loaded yet, or when
    /// server time reaches the end of all battles in the chosen sign-up window or the next cycle's
    /// start. A zero boundary counts as unset and is skipped.
    /// </summary>
    public bool RefeshState(long serverTime)
    {
        if (activityRow == null)
        {
            GetActivityRow();
            return true;
        }
        else if (AllBattleEndTime != 0 && serverTime >= AllBattleEndTime)
        {
            GetActivityRow();
            return true;
        }
        else if (nextBattleStartTime != 0 && serverTime >= nextBattleStartTime)
        {
            GetActivityRow();
            return true;
        }
        else
        {
            SetNewState();
            return false;
        }
    }

    private void SetNewState()
    {
        activityState = GetNewState();
    }

    /// <summary>
    /// The checks run in a fixed order and the first match wins, which settles overlapping windows.
    /// Example: with signEnd 100, battleEnd 200 and race course bounds zeroed, time 150 passes the
    /// earlier checks and yields SignUpOver. Time 250 yields EndShow if it is still within
    /// showEndTime.
    /// </summary>
    private LeagueMatchState GetNewState()
    {
        // All three are zero when no cycle row is loaded.
        if (battleEndTime == 0 && signEndTime == 0 && signStartTime == 0)
        {
            return LeagueMatchState.NoActivity;
        }

        long serverTime = Game.GetServerTimeMilliseconds();
        //等待开赛
        if (serverTime > paiweisaiEndTime && serverTime < signStartTime)
        {
            return LeagueMatchState.WaitForRaceCourse;
        }
        // SetCurrentRow(current, next) zeroes these bounds, so this branch can only match after
        // the S2CBattleTop overload sets them.
        if (serverTime >= raceCourseStartTime && serverTime <= raceCourseEndTime)
        {
            return LeagueMatchState.RaceCourse;
        }

        //排位榜单展示
        if (serverTime >= battleEndTime && serverTime <= showEndTime)
        { 
            return LeagueMatchState.EndShow;
        }
        // Past the battle end and beyond the ranking display window, with a next cycle known.
        if (serverTime >= battleEndTime && nextBattleStartTime != 0)
        {
            return LeagueMatchState.WaiteNextState;
        }
        //报名结束
        if (serverTime >= signEndTime)
        {
            return LeagueMatchState.SignUpOver;
        }
        //报名中
        if (serverTime >= signStartTime)
        {
            return LeagueMatchState.SignUp;
        }
        // Reached only before sign-up starts. Once the cycle has begun this is the wait for
        // sign-up; before that, nothing is active.
        if (serverTime >= battleStarTime)
        {
            return LeagueMatchState.WaitForSighUp;
        }

        return LeagueMatchState.NoActivity;
    }

    /// <summary>
    /// Reloads the current and next rows by server time, then recomputes the state. When no row
    /// matches, nowIndex is -1, so next becomes list[0] and only nextBattleStartTime is taken from
    /// the table.
    /// </summary>
    private void GetActivityRow()
    {
        List<ExlRow> list = ExlField_BattleCycle.GetServerRowArray(Singleton<Game>.Instance.CurrentServerId);
        int nowIndex = GetNowRow(list);
        if (nowIndex > -1 && nowIndex < list.Count)
        {
            activityRow = list[nowIndex];
        }
        else
        {
            activityRow = null;
        }

        ExlRow next;
        if (list != null && nowIndex + 1 > -1 && list.Count > nowIndex + 1)
        {
            next = list[nowIndex + 1];
        }
        else
        {
            next = null;
        }
        SetCurrentRow(activityRow, next);

        SetNewState();
    }

    /// <summary>
    /// Returns the index of the first row whose window contains server time. The window runs from
    /// BattleStarTime up to, but not including, BattleEndTime plus the ranking show duration for
    /// the row's BattleRank. Returns -1 for a null or empty list or when no row matches.
    /// </summary>
    private int GetNowRow(List<ExlRow> rowList)
    {
        int nowIndex = -1;
        if (rowList != null && rowList.Count > 0)
        {
            ExlRow row = null;

            long now = Game.GetServerTimeMilliseconds();

            for (int i = 0; i < rowList.Count; i++)
            {
                row = rowList[i];
                long start = (row.GetRowField(ExlField_BattleCycle.BattleStarTime).ToString()).ToTimeStamp();
                long end = (row.GetRowField(ExlField_BattleCycle.BattleEndTime).ToString()).ToTimeStamp();
                end += ExlField_RaceCourse.GetPaiWeiShowTime(int.Parse(row.GetRowField(ExlField_BattleCycle.BattleRank).ToString()));

                if (now >= start && now < end)
                {
                    nowIndex = i;
                    break;
                }
                row = null;
            }
        }

        return nowIndex;
    }

    /// <summary>
    /// A zero preBattleCycleId ignores the message entirely. The rows are reloaded only when the
    /// cycle id differs from Id, and the reload must run first because it zeroes the race course
    /// fields that are set right after. The race course window starts at the sign-up end, and its
    /// end comes from the race course table for this cycle and group.
    /// </summary>
    public void SetCurrentRow(net_pb.S2CBattleTop ays)
    {
        int cycleId = ays.preBattleCycleId;
        int group = ays.group;
        int endTime = ays.signupEndTime;
        int id = ays.id;
        if(cycleId != 0)
        {
            if (Id != cycleId)
            {
                GetNowActivity(cycleId);
            }

            serverSeasonId = id;

            raceCourseId = group;
            // The server sends seconds; these fields are compared against
            // Game.GetServerTimeMilliseconds, hence the factor of 1000.
            raceCourseStartTime = endTime * 1000L;
            raceCourseEndTime = ExlField_RaceCourse.GetRaceCourseEndTime(cycleId, group, endTime * 1000L);

            signStartTime = ays.signupStartTime * 1000L;
            signEndTime = ays.signupEndTime * 1000L;
            // The display window now ends at the sign-up end, replacing the table's battle end
            // plus show duration.
            showEndTime = signEndTime;
            SetNewState();
        }
    }

    /// <summary>
    /// Matches the row whose BattleRank equals the given id rather than matching by time, and loads
    /// it with its successor. If nothing matches, current is null and next is list[0]; a null list
    /// leaves both null.
    /// </summary>
    private void GetNowActivity(int seasonId)
    {
        List<ExlRow> list = ExlField_BattleCycle.GetServerRowArray(Singleton<Game>.Instance.CurrentServerId);
        int nowIndex = -1;
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                int battleRank = int.Parse(list[i].GetRowField(ExlField_BattleCycle.BattleRank).ToString());
                if (battleRank == seasonId)
                {
                    nowIndex = i;
                    break;
                }
            }
        }

        ExlRow currentRow;
        if (nowIndex > -1 && nowIndex < list.Count)
        {
            currentRow = list[nowIndex];
        }
        else
        {
            currentRow = null;
        }

        ExlRow next;
        if (list != null && nowIndex + 1 > -1 && list.Count > nowIndex + 1)
        {
            next = list[nowIndex + 1];
        }
        else
        {
            next = null;
        }
        SetCurrentRow(currentRow, next);
    }

    public int[] GetSignupIds() {
        return signupIds;
    }

    /// <summary>
    /// Clears the race course fields and season id on every call. A null row then zeroes all cycle
    /// data; otherwise the cycle's rank and times are read, its sign-up windows are loaded and one
    /// is picked. showEndTime is battle end plus the ranking show duration for the rank. A missing
    /// next row leaves nextBattleStartTime at 0, which RefeshState and GetNewState treat as unset.
    /// </summary>
    public void SetCurrentRow(ExlRow current, ExlRow next)
    {
        activityRow = current;

        raceCourseId = 0;
        raceCourseStartTime = 0;
        raceCourseEndTime = 0;
        serverSeasonId = 0;
        if (activityRow == null)
        {
            Id = 0;
            battleStarTime = 0;
            battleEndTime = 0;
            signStartTime = 0;
            signEndTime = 0;
            showEndTime = 0;
            maxSignCount = 0;

            battleStartTimeStr = string.Empty;
            battleEndTimeStr = string.Empty;
            signStartTimeStr = string.Empty;
            signEndTimeStr = string.Empty;
            serverSeasonId = 0;
            paiweisaiEndTime = 0;
            if (battleTimeRowList != null)
            {
                battleTimeRowList.Clear();
            }
        }
        else
        {
            Id = int.Parse(activityRow.GetRowField(ExlField_BattleCycle.BattleRank).ToString());
            battleStartTimeStr = activityRow.GetRowField(ExlField_BattleCycle.BattleStarTime).ToString();
            battleEndTimeStr = activityRow.GetRowField(ExlField_BattleCycle.BattleEndTime).ToString();

            battleStarTime = battleStartTimeStr.ToTimeStamp();
            battleEndTime = battleEndTimeStr.ToTimeStamp();
            // Must run before ReadSignTime, which reads this list.
            battleTimeRowList = ExlField_BattleSignUp.GetTimes(Id);
            ReadSignTime(out signStartTime, out signEndTime);

            paiweisaiEndTime = battleEndTime;
            showEndTime = battleEndTime + ExlField_RaceCourse.GetPaiWeiShowTime(Id);
        }

        if (next == null)
        {
            nextBattleStartTime = 0;
        }
        else
        {
            nextBattleStartTime = next.GetRowField(ExlField_BattleCycle.BattleStarTime).ToString().ToTimeStamp();
        }
    }

    /// <summary>
    /// 找出报名时间
    /// </summary>
    /// <param name="startTime"></param>
    /// <param name="endTime"></param>
    private void ReadSignTime(out long startTime, out long endTime)
    {
        startTime = 0;
        endTime = 0;
        if (battleTimeRowList == null || battleTimeRowList.Count < 1)
        {
            return;
        }

        long serverTime = Game.GetServerTimeMilliseconds();

        // Defaults to the last window with empty display strings. The loop then overwrites these
        // with every window that is not over, so the earliest unfinished window wins. Example:
        // with three windows where only the first is over, the loop ends on the second.
        startTime = battleTimeRowList[battleTimeRowList.Count - 1].startTime;
        endTime = battleTimeRowList[battleTimeRowList.Count - 1].endTime;
        signupIds = battleTimeRowList[battleTimeRowList.Count - 1].BattleTimeIds;
        // The end of all battles for this window's ids. RefeshState uses it to trigger a reload.
        AllBattleEndTime = ExlField_BattleTime.GetBattlesOverTime(signupIds);
        signStartTimeStr = string.Empty;
        signEndTimeStr = string.Empty;
        maxSignCount = battleTimeRowList[battleTimeRowList.Count - 1].battleCount;
        for (int i = battleTimeRowList.Count - 1; i > -1; i--)
        {
            //报名还未结束
            if (!battleTimeRowList[i].IsOver(serverTime))
            {
                startTime = battleTimeRowList[i].startTime;
                endTime = battleTimeRowList[i].endTime;
                signupIds = battleTimeRowList[i].BattleTimeIds;
                AllBattleEndTime = ExlField_BattleTime.GetBattlesOverTime(signupIds);
                signStartTimeStr = DateTimeExtend.ToDayString(startTime, "-");
                signEndTimeStr = DateTimeExtend.ToDayString(endTime, "-");
                maxSignCount = battleTimeRowList[i].battleCount;
            }
        }
    }

    public int GetID()
    {
        return Id;
    }

    public LeagueMatchState GetState()
    {
        return activityState;
    }

    /// <summary>
    /// Returns the seconds left until sign-up ends, truncated toward zero. Once that time has
    /// passed it returns 0 and recomputes the state as a side effect. With signEndTime at 0 the
    /// result is negative and nothing is updated.
    /// </summary>
    public int GetSignCD()
    {
        int cd = (int)((signEndTime - Game.GetServerTimeMilliseconds()) / 1000);
        if (cd < 0 && signEndTime != 0)
        {
            cd = 0;
            SetNewState();
        }
        return cd;
    }

    /// <summary>
    /// Same pattern for the battle end, but passing it reloads the cycle rows instead of only
    /// recomputing the state.
    /// </summary>
    public int GetActivityCD()
    {
        int cd = (int)((battleEndTime - Game.GetServerTimeMilliseconds()) / 1000);
        if (cd < 0 && battleEndTime != 0)
        {
            cd = 0;
            GetActivityRow();
        }
        return cd;
    }


    /// <summary>
    /// Same pattern for the next cycle's start. Passing it reloads the rows, which moves the bean
    /// on to that cycle.
    /// </summary>
    public int GetNextCD()
    {
        int cd = (int)((nextBattleStartTime - Game.GetServerTimeMilliseconds()) / 1000);
        if (cd < 0 && nextBattleStartTime != 0)
        {
            cd = 0;
            GetActivityRow();
        }
        return cd;
    }


    public int GetMaxSignCount()
    {
        return maxSignCount;
    }

    public long GetSignStartTime()
    {
        return signStartTime;
    }

    public long GetBattleStartTime()
    {
        return battleStarTime;
    }

    public long GetBattleEndTime()
    {
        return battleEndTime;
    }

    public long GetShowEndTime()
    {
        return showEndTime;
    }

    public string GetBattleStartTimeStr()
    {
        return battleStartTimeStr;
    }

    public string GetBattleEndTimeStr()
    {
        return battleEndTimeStr;
    }

    public string GetSignStartTimeStr()
    {
        return signStartTimeStr;
    }

    public string GetSignEndTimeStr()
    {
        return signEndTimeStr;
    }

    public long GetSignEndTime()
    {
        return signEndTime;
    }
    
}
