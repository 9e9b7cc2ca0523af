/*
 * Finds the current season for this server in the SeasonTime table and classifies a time against
 * it. ResetActivity scans every row, keeps those whose ServerId ranges include the current server
 * and whose end plus OverTime hours has not passed, reads a row covering the time into the public
 * properties, and tracks a later start as NextTime. GetActivityShowState returns 1 while the
 * season runs, 3 during the show window after its end, 2 after rescanning when the next start is
 * reached, and -2 or -1 when nothing applies. Times are compared as server milliseconds.
 */
using System;
using net_pb;

public class SeasonTimeBean
{
    public bool IsHaveActivity { get; private set; }

    public int ActivityId { get; private set; }
    public int Length { get; private set; }
    public string SeasonNameTrans { get; private set; }
    public string SeasonTimeStr { get; private set; }
    public long StartTime { get; private set; }

    public long EndTime { get; private set; }
    public long NextTime { get; private set; }

    public long EndShowTime { get; private set; }

    /// <summary>
    /// One hour in milliseconds. OverTime is multiplied by it and added to end
    /// stamps in the same units as ToTimeStamp.
    /// </summary>
    private static readonly int oneHourMilliseconds = 3600000;

    public void Init()
    {
        ResetActivity(Game.GetServerTimeMilliseconds());
    }

    public sbyte GetActivityShowState(long serverTime)
    {
        // -1 when no row for this server is unexpired and no later season is known.
        if (!IsHaveActivity && NextTime == -1)
            return -1;
        // Checked in order: inside start and end gives 1, then the show window after the end gives
        // 3, then a due reset reloads and gives 2, otherwise -2.
        if (!IsInTime(serverTime))
        {
            if (IsInShowTime(serverTime))
                return 3;
            if (IsReset(serverTime))
            {
                ResetActivity(serverTime);
                return 2;
            }
            return -2;
        }
        return 1;
    }

    private void ResetActivity(long serverTime)
    {
        // Everything is reset first, so with no matching row ActivityId stays -1 and
        // IsHaveActivity false.
        ActivityId = -1;
        StartTime = -1;
        EndTime = -1;
        EndShowTime = -1;
        NextTime = -1;
        SeasonNameTrans = string.Empty;
        SeasonTimeStr = string.Empty;
        IsHaveActivity = false;
        int rows = ExlDataMgr.SeasonTime.GetRowCount();
        for (int i = 0; i < rows; i++)
        {
            ExlRow line = ExlDataMgr.SeasonTime.GetRowByIndex(i);
            PBIntKeyValue[] keyValue = ReadServerId(line.GetRowField(ExlField_SeasonTime.ServerId).ToString());
            // Rows are skipped when this server is outside their ServerId ranges or when their end
            // plus OverTime hours has passed.
            if (!IsInServer(keyValue)) continue;
            if (IsTimed(line, serverTime)) continue;
            // Set for any remaining row, current or future.
            IsHaveActivity = true;
            // A row counts as current until its end plus OverTime, and a later current row
            // overwrites an earlier one.
            if (IsInTime(line, serverTime))
            {
                ReadActivity(line);
            }
            else
            {
                string[] strs = ExlField_SeasonTime.GetStartEndStr(line);
                long starTime = DateTimeExtend.ToTimeStamp(strs[0]);
                // NextTime keeps the earliest start seen; while it is -1 a start is taken only if
                // it lies after EndShowTime, which is -1 until a current row has been read, so
                // then any start qualifies.
                if (starTime < NextTime || (NextTime == -1 && starTime > EndShowTime))
                    NextTime = starTime;
            }
        }
    }

    private void ReadActivity(ExlRow line)
    {
        ActivityId = int.Parse(line.GetRowField(ExlField_SeasonTime.Id).ToString());
        int length;
        string[] strs = ExlField_SeasonTime.GetStartEndStr(line, out length);
        Length = length;
        StartTime = DateTimeExtend.ToTimeStamp(strs[0]);
        EndTime = DateTimeExtend.ToTimeStamp(strs[1]);
        // OverTime is in hours: 24 puts EndShowTime 86,400,000 ms after EndTime. The product is an
        // int, so OverTime must stay at or below 596.
        EndShowTime = int.Parse(line.GetRowField(ExlField_SeasonTime.OverTime).ToString()) * oneHourMilliseconds + EndTime;
        SeasonNameTrans = line.GetRowField(ExlField_SeasonTime.SeasonName).ToString();
        SeasonTimeStr = string.Format("{0} - {1}", strs[0], strs[1]);
    }

    private bool IsTimed(ExlRow line, long serverTime)
    {
        string[] strs = ExlField_SeasonTime.GetStartEndStr(line);
        long endTime = DateTimeExtend.ToTimeStamp(strs[1]);
        string overTime = line.GetRowField(ExlField_SeasonTime.OverTime).ToString();
        endTime += int.Parse(overTime) * oneHourMilliseconds;
        return endTime < serverTime;
    }

    private bool IsInTime(ExlRow line, long serverTime)
    {
        string[] strs = ExlField_SeasonTime.GetStartEndStr(line);
        long starTime = DateTimeExtend.ToTimeStamp(strs[0]);
        long endTime = DateTimeExtend.ToTimeStamp(strs[1]);
        string overTime = line.GetRowField(ExlField_SeasonTime.OverTime).ToString();
        endTime += int.Parse(overTime) * oneHourMilliseconds;
        return IsInTime(serverTime, starTime, endTime);
    }

    private bool IsInTime(long serverTime, long minTime, long maxTime)
    {
        bool isInTime = false;
        // Exclusive bounds, unlike the inclusive checks on the stored times.
        if (serverTime > minTime && serverTime < maxTime)
        {
            isInTime = true;
        }
        return isInTime;
    }

    private bool IsReset(long serverTime)
    {
        if (StartTime == 0 && EndTime == 0) return true;
        // A reset is due once the next season's start is reached; otherwise the flag is cleared,
        // so after one -2 result later calls return -1 when no next season is known.
        if (NextTime > 0 && serverTime >= NextTime) return true;
        if (IsHaveActivity) IsHaveActivity = false;
        return false;
    }

    private bool IsInTime(long serverTime)
    {
        if (serverTime < StartTime || serverTime > EndTime)
            return false;
        return true;
    }

    private bool IsInShowTime(long serverTime)
    {
        // The show window includes EndTime and EndShowTime; at EndTime exactly, the earlier
        // in-time check has already returned 1.
        if (serverTime < EndTime || serverTime > EndShowTime)
            return false;
        return true;
    }

    private bool IsInServer(PBIntKeyValue[] ServerIdList)
    {
        bool isIn = false;
        if (ServerIdList != null)
        {
            for (int i = 0; i < ServerIdList.Length; i++)
            {
                // Ranges are inclusive: with "1,10|20,30", server 25 matches the second range.
                if (Game.Instance.CurrentServerId >= ServerIdList[i].key && Game.Instance.CurrentServerId <= ServerIdList[i].value)
                {
                    isIn = true;
                }
            }
        }
        return isIn;
    }

    // 读服务器Id
    private PBIntKeyValue[] ReadServerId(string serverIdStr)
    {
        // An empty field gives null, which IsInServer treats as no match, so the row is skipped.
        if (string.IsNullOrEmpty(serverIdStr)) return null;
        string[] keyValues = serverIdStr.Split('|');
        if (keyValues.Length < 1) return null;
        PBIntKeyValue[] ServerIdList = new PBIntKeyValue[keyValues.Length];
        for (int i = 0; i < keyValues.Length; i++)
        {
            string[] kvs = keyValues[i].Split(',');
            if (kvs.Length == 2)
            {
                int key = int.Parse(kvs[0]);
                int value = int.Parse(kvs[1]);
                PBIntKeyValue kv = new PBIntKeyValue();
                kv.key = key;
                kv.value = value;
                ServerIdList[i] = kv;
            }
        }
        return ServerIdList;
    }
}
