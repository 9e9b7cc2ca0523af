/*
 * Schedules server-wide buffs from the AllBuff table, keeping only rows marked for automatic use
 * whose server-ID ranges include the current server. InitAllBuffMgr runs once and turns each row's
 * start and end fields into a countdown in seconds. A row's fields hold either a full date and
 * time or an hour of the day. Update counts those entries down each frame. When one reaches zero
 * it is moved, via StarAllBuff and GetOneCDTime, into a second list that counts down to the
 * window's end. RedPointEvent and CutDownTimeEvent notify listeners at each of those two steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全服BUFF数据
/// </summary>
public class AllBuffMgr
{
    /// <summary>
    /// Raised with the buff's row index and its remaining time, truncated to int, when an
    /// end-of-window countdown expires; that value is zero or negative.
    /// </summary>
    public delegate void CutDownTime(int allBuffIndex, int time);
    public event CutDownTime CutDownTimeEvent;

    public delegate void RedPoint();
    public event RedPoint RedPointEvent;

    /// <summary>
    /// Set once setup has run, so repeated InitAllBuffMgr calls return early.
    /// </summary>
    private bool Init = false;
    private bool StartCount = false;
    /// <summary>
    /// Gates the start-countdown loop in Update; true only while AllBuffTime holds entries.
    /// </summary>
    private bool ISStarAllBuff = false;
    /// <summary>
    /// 倒计时列表
    /// </summary>
    public List<int> CountDown = new List<int>();

    /// <summary>
    /// 开始计时BUFF
    /// </summary>
    public List<AllBuffTimes> AllBuffTime = new List<AllBuffTimes>();
    /// <summary>
    /// Countdowns to the end of each started buff's active window, filled by StarAllBuff.
    /// </summary>
    public List<AllBuffTimes> AllBuffDistanceEndTime = new List<AllBuffTimes>();
    public List<float> AllBuffDurationTime = new List<float>();
    /// <summary>
    /// Set when a buff starts with time left in its window.
    /// </summary>
    public bool m_ISFirstClick = false;
    /// <summary>
    /// True once any eligible buff is inside its window, either at setup or when a start countdown
    /// expires.
    /// </summary>
    public bool m_ISHaveAllBuff = false;
    public void InitAllBuffMgr()
    {
        if (Init == true) return;

        if (!Game.FunctionMgr.IsOpenModule(FunctionSwitchType.AllServerBuff))
            return;

        Init = true;
        ExlRow row = null;
        // All timing below compares against server time, not local time.
        long curserTime = Game.GetServerTimeMilliseconds();
        int _hour = Game.ActivityMgr.GetTime(1);
        int _minitus = Game.ActivityMgr.GetTime(2);
        int _second = Game.ActivityMgr.GetTime(3);
        GameDebug.Log(ExlDataMgr.AllBuff.GetRowCount());

        // Each row index doubles as the buff's identifier in later calls (ISShowIP, GetOneCDTime,
        // StarAllBuff).
        for (int i = 0; i < ExlDataMgr.AllBuff.GetRowCount(); i++)
        {
            AllBuffTimes _allBuffTimes = new AllBuffTimes();

            row = ExlDataMgr.AllBuff.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_AllBuff.AutomaticUse) == 0)
                {
                    continue;
                }

                if (!ISShowIP(i))
                    continue;

                string _startTime = row.GetRowField(ExlField_AllBuff.StartTimefixed).ToString();
                string _endTime = row.GetRowField(ExlField_AllBuff.EndTimefixed).ToString();
                string[] start_result = _startTime.Split(',');
                float ff = 0;
                // A comma means a full "date,time" value whose date splits on '-' and time on ':';
                // otherwise the field is read as a plain hour number.
                if (start_result.Length == 2)
                {
                    string[] sDate = start_result[0].Split('-');
                    string[] sTime = start_result[1].Split(':');

                    string[] end_result = _endTime.Split(',');
                    string[] eDate = end_result[0].Split('-');
                    string[] eTime = end_result[1].Split(':');

                    if (sDate.Length == 3 && sTime.Length == 3 && eDate.Length == 3 && eTime.Length == 3)
                    {
                        long ffStart = Game.GetLongTimeSpan(int.Parse(sDate[0]), int.Parse(sDate[1]), int.Parse(sDate[2]),
                            int.Parse(sTime[0]), int.Parse(sTime[1]), int.Parse(sTime[2]));

                        long ffEnd = Game.GetLongTimeSpan(int.Parse(eDate[0]), int.Parse(eDate[1]), int.Parse(eDate[2]),
                            int.Parse(eTime[0]), int.Parse(eTime[1]), int.Parse(eTime[2]));
                        
                        if (curserTime < ffStart)
                        {
                            // Whole seconds until the start; the long division truncates before
                            // converting to float.
                            ff = (ffStart - curserTime) / 1000;
                        }
                        else if (curserTime >= ffStart && curserTime <= ffEnd)
                        {
                            m_ISHaveAllBuff = true;
                        }
                        else if (curserTime > ffEnd)
                        {
                            // A window that has already closed is not queued at all.
                            continue;
                        }
                    }
                }
                else
                {
                    int start = int.Parse(_startTime);
                    int end = int.Parse(_endTime);

                    // Hour-based window is start <= hour < end, ignoring minutes and seconds.
                    if (start <= _hour && end > _hour)
                    {
                        m_ISHaveAllBuff = true;
                    }
                    else if (start > _hour)
                    {
                        // Seconds until the start hour, e.g. start 20 at 18:30:00 gives 2*3600 -
                        // 1800 = 5400.
                        ff = (start - _hour) * 60 * 60 - _minitus * 60 - _second;
                    }
                    else
                    {
                        if (end > _hour)
                        {
                            _allBuffTimes.Init(ff, i);
                            AllBuffTime.Add(_allBuffTimes);
                        }

                        // Counts to the start hour 168 hours ahead, e.g. start 10 at 12:00:00
                        // gives 166*3600 = 597600.
                        ff = (24 * 7 + start - _hour) * 60 * 60 - _minitus * 60 - _second;
                    }
                }

                // Every row that passes the filters is queued, even one with ff still 0 (active
                // now). A zero entry fires on the next Update.
                _allBuffTimes.Init(ff, i);
                AllBuffTime.Add(_allBuffTimes);
            }
        }   

        if (AllBuffTime.Count > 0)
        {
            ISStarAllBuff = true;
        }
    }

    /// <summary>
    /// Both lists are iterated backwards so RemoveAt and Remove don't skip the next element.
    /// </summary>
    public void Update(float times)
    {
        if (ISStarAllBuff)
        {
            if (AllBuffTime.Count > 0)
            {
                for (int i = AllBuffTime.Count - 1; i >= 0; i--)
                {
                    // Uses Time.deltaTime rather than the times argument.
                    AllBuffTime[i].distanceTime -= Time.deltaTime;
                    if (AllBuffTime[i].distanceTime <= 0)
                    {
                        m_ISHaveAllBuff = true;
                        StarAllBuff(AllBuffTime[i].allBuffIndex);
                        // The server is notified once for every start countdown that expires.
                        GameSendMsg.C2SAllBuffTimeEnd();
                        AllBuffTime.Remove(AllBuffTime[i]);
                    }
                }
            }
            // Once every start countdown has fired, this loop is skipped for good.
            ISStarAllBuff = AllBuffTime.Count > 0;
        }

        // End countdowns run independently of ISStarAllBuff.
        if (AllBuffDistanceEndTime != null && AllBuffDistanceEndTime.Count > 0)
        {
            for (int i = AllBuffDistanceEndTime.Count - 1; i >= 0; i--)
            {
                AllBuffDistanceEndTime[i].distanceTime -= Time.deltaTime;
                if (AllBuffDistanceEndTime[i].distanceTime <= 0)
                {
                    if (CutDownTimeEvent != null)
                    {
                        CutDownTimeEvent(AllBuffDistanceEndTime[i].allBuffIndex, (int)AllBuffDistanceEndTime[i].distanceTime);
                    }
                    AllBuffDistanceEndTime.RemoveAt(i);
                }
            }
        }

    }

    /// <summary>
    /// 倒计时结束，开始所有的倒计时
    /// </summary>
    private void StarAllBuff(int index)
    {
        ExlRow row = ExlDataMgr.AllBuff.GetRowByIndex(index);
        // Recreates the list if it was nulled, since Update also tolerates null.
        if (AllBuffDistanceEndTime == null)
            AllBuffDistanceEndTime = new List<AllBuffTimes>();
        float CDTime = GetOneCDTime(index);

        AllBuffTimes allBuffTimes = new AllBuffTimes();
        allBuffTimes.distanceTime = CDTime;
        allBuffTimes.allBuffIndex = index;
        AllBuffDistanceEndTime.Add(allBuffTimes);
        if (CDTime > 0)
        {
            m_ISFirstClick = true;
        }
        RunRedPointEvent();
    }

    public void RunRedPointEvent()
    {
        if (RedPointEvent != null)
        {
            RedPointEvent();
        }
    }

    /// <summary>
    /// Reads the TheServer field as '|'-separated inclusive "first,last" ranges, e.g. "1,10|20,30"
    /// matches server 25; entries without exactly two parts are ignored, and no match returns
    /// false.
    /// </summary>
    private bool ISShowIP(int orderId)
    {
        ExlRow row = ExlDataMgr.AllBuff.GetRowByIndex(orderId);
        string[] serverIDMore = row.GetRowField(ExlField_AllBuff.TheServer).ToString().Split('|');
        for (int i = 0; i < serverIDMore.Length; i++)
        {
            string[] serverOne = serverIDMore[i].Split(',');
            if (serverOne.Length == 2)
            {
                int startSerID = int.Parse(serverOne[0]);
                int endSerID = int.Parse(serverOne[1]);

                GameDebug.Log(Game.Instance.CurrentServerId + "   " + startSerID + "   " + endSerID);
                if (Game.Instance.CurrentServerId >= startSerID && Game.Instance.CurrentServerId <= endSerID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 判断当前的BUff是不是都结束了
    /// </summary>
    public bool AllBuffISEnd()
    {
        ExlRow row = null;
        long curserTime = Game.GetServerTimeMilliseconds();
        int _hour = Game.ActivityMgr.GetTime(1);
        int _minitus = Game.ActivityMgr.GetTime(2);
        int _second = Game.ActivityMgr.GetTime(3);
        for (int i = 0; i < ExlDataMgr.AllBuff.GetRowCount(); i++)
        {
            row = ExlDataMgr.AllBuff.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_AllBuff.AutomaticUse) == 0)
                {
                    continue;
                }

                if (!ISShowIP(i))
                    continue;

                string _startTime = row.GetRowField(ExlField_AllBuff.StartTimefixed).ToString();
                string _endTime = row.GetRowField(ExlField_AllBuff.EndTimefixed).ToString();
                string[] start_result = _startTime.Split(',');

                if (start_result.Length == 2)
                {
                    string[] sDate = start_result[0].Split('-');
                    string[] sTime = start_result[1].Split(':');

                    string[] end_result = _endTime.Split(',');
                    string[] eDate = end_result[0].Split('-');
                    string[] eTime = end_result[1].Split(':');
                    if (sDate.Length == 3 && sTime.Length == 3 && eDate.Length == 3 && eTime.Length == 3)
                    {
                        long ffStart = Game.GetLongTimeSpan(int.Parse(sDate[0]), int.Parse(sDate[1]), int.Parse(sDate[2]),
                            int.Parse(sTime[0]), int.Parse(sTime[1]), int.Parse(sTime[2]));

                        long ffEnd = Game.GetLongTimeSpan(int.Parse(eDate[0]), int.Parse(eDate[1]), int.Parse(eDate[2]),
                            int.Parse(eTime[0]), int.Parse(eTime[1]), int.Parse(eTime[2]));

                        // Both ends of the date window count as active.
                        if (curserTime >= ffStart && curserTime <= ffEnd)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    int start = int.Parse(_startTime);
                    int end = int.Parse(_endTime);
                    int ff = 0;
                    if (start <= _hour && end > _hour)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// 所有全服buff共用1个cd时间
    /// </summary>
    public float GetOneCDTime(int allBuffIndex)
    {
        float CDTime = 0;
        long curserTime = Game.GetServerTimeMilliseconds();
        ExlRow row = ExlDataMgr.AllBuff.GetRowByIndex(allBuffIndex);
        if (row != null)
        {
            if ((int)row.GetRowField(ExlField_AllBuff.AutomaticUse) == 0)
            {
                return CDTime;
            }
            if (!ISShowIP(allBuffIndex))
            {
                return CDTime;
            }

            string _startTime = row.GetRowField(ExlField_AllBuff.StartTimefixed).ToString();
            string _endTime = row.GetRowField(ExlField_AllBuff.EndTimefixed).ToString();
            string[] start_result = _startTime.Split(',');
            float ff = 0;

            if (start_result.Length == 2)
            {
                string[] sDate = start_result[0].Split('-');
                string[] sTime = start_result[1].Split(':');

                string[] end_result = _endTime.Split(',');
                string[] eDate = end_result[0].Split('-');
                string[] eTime = end_result[1].Split(':');

                if (sDate.Length == 3 && sTime.Length == 3 && eDate.Length == 3 && eTime.Length == 3)
                {
                    long ffStart = Game.GetLongTimeSpan(int.Parse(sDate[0]), int.Parse(sDate[1]), int.Parse(sDate[2]),
                        int.Parse(sTime[0]), int.Parse(sTime[1]), int.Parse(sTime[2]));

                    long ffEnd = Game.GetLongTimeSpan(int.Parse(eDate[0]), int.Parse(eDate[1]), int.Parse(eDate[2]),
                        int.Parse(eTime[0]), int.Parse(eTime[1]), int.Parse(eTime[2]));

                    if (curserTime >= ffStart && curserTime <= ffEnd)
                    {
                        // Truncated to whole seconds by the long division.
                        CDTime = (ffEnd - curserTime) / 1000;
                    }
                }
            }
            else
            {
                int _hour = Game.ActivityMgr.GetTime(1);
                int _minitus = Game.ActivityMgr.GetTime(2);
                int _second = Game.ActivityMgr.GetTime(3);

                int start = int.Parse(_startTime);
                int end = int.Parse(_endTime);

                if (start <= _hour && end > _hour)
                {
                    // E.g. window 20 to 22 at 21:15:30 gives 3600 - 900 - 30 = 2670 seconds.
                    CDTime = (end - _hour) * 60 * 60 - _minitus * 60 - _second;
                }
            }
        }
        return CDTime;
    }
}
