/*
 * Tracks which part of a season a time falls in, using the up to four Part fields of the
 * SeasonTime row for an activity id. Each part is "-1" or a "start,end" pair of time strings; the
 * first part containing the time gives Index, StartTime and EndTime, and the part after it gives
 * NextTime. GetPartShowState is polled with the season id and time and returns 2 after the season
 * changes, the next part begins or a first part is found, 1 up to the part's end and -1 otherwise.
 */
using System;

public class SeasonPartBean
{
    public int ActivityId { get; private set; }
    public long StartTime { get; private set; }
    public long EndTime { get; private set; }
    public long NextTime { get; private set; }
    public int Index { get; private set; }
    
    public void Init(int activityId)
    {
        ResetPart(activityId, Game.GetServerTimeMilliseconds());
    }

    public sbyte GetPartShowState(int activityId, long serverTime)
    {
        // A different activity id rebuilds the part data and reports 2 so the owner resets.
        if (activityId != ActivityId)
        {
            ResetPart(activityId, serverTime);
            return 2;
        }
        else
        {
            // With Index -1 EndTime is -1 too, so every positive time lands here; a begun next
            // part gives 2 after a rebuild, a missing part is looked up again and gives 2 only if
            // found, otherwise -1.
            if (serverTime > EndTime)
            {
                if (NextTime != -1 && NextTime < serverTime)
                {
                    ResetPart(activityId, serverTime);
                    return 2;
                }
                if (Index == -1)
                {
                    ResetPart(activityId, serverTime);
                    if (Index != -1) return 2;
                }
                return -1;
            }
            // 1 while serverTime is at or before EndTime.
            return 1;
        }
    }

    private void ResetPart(int activityId, long serverTime)
    {
        // Fields go to -1 first, so a missing table row or a time inside no part leaves Index -1.
        ActivityId = activityId;
        Index = -1;
        StartTime = -1;
        EndTime = -1;
        NextTime = -1;
        ExlRow row = ExlDataMgr.SeasonTime.GetRowById(activityId);
        if (row == null) return;
        string part1 = row.GetRowField(ExlField_SeasonTime.Part_1).ToString();
        string part2 = row.GetRowField(ExlField_SeasonTime.Part_2).ToString();
        string part3 = row.GetRowField(ExlField_SeasonTime.Part_3).ToString();
        string part4 = row.GetRowField(ExlField_SeasonTime.Part_4).ToString();
        // Parts are checked in order and the first whose range holds serverTime wins; the part
        // after it supplies NextTime, and part 4 has none.
        if (GetPart(serverTime, part1, part2, 0)) return;
        if (GetPart(serverTime, part2, part3, 1)) return;
        if (GetPart(serverTime, part3, part4, 2)) return;
        if (GetPart(serverTime, part4, string.Empty, 3)) return;
    }

    private bool GetPart(long serverTime, string current, string next, int index)
    {
        // A part written as "-1" is unused and skipped.
        if (!current.Equals("-1"))
        {
            long[] cur = GetStartEndTime(current);
            if (IsInTime(serverTime, cur))
            {
                Index = index;
                StartTime = cur[0];
                EndTime = cur[1];
                // NextTime stays -1 when the following part is empty or "-1".
                if (!string.IsNullOrEmpty(next) && !next.Equals("-1"))
                {
                    long[] nxt = GetStartEndTime(next);
                    NextTime = nxt[0];
                }
                return true;
            }
        }
        return false;
    }

    private long[] GetStartEndTime(string range)
    {
        long[] values = new long[2];
        string[] times = range.Split(',');
        // A range that is not exactly "start,end" leaves both stamps 0, so it matches no time
        // other than 0.
        if (times.Length == 2)
        {
            values[0] = DateTimeExtend.ToTimeStamp(times[0]);
            values[1] = DateTimeExtend.ToTimeStamp(times[1]);
        }
        return values;
    }

    private bool IsInTime(long serverTime, long[] timeArray)
    {
        // Both bounds are inclusive.
        if (serverTime < timeArray[0] || serverTime > timeArray[1])
            return false;
        return true;
    }
}
