/*
 * Decides whether exchange-shop activities are open for the current server and time. UpdateConfig
 * loads one ActivityTab row into instance state: a start timestamp, an end timestamp derived from
 * a duration in hours, and inclusive server id ranges. The query methods call UpdateConfig
 * themselves and then read that state back, so after any query the instance holds the last row
 * loaded. IsOpenMunitionsShop instead reads a GameConfig range list and does not touch instance
 * state.
 */
using System.Collections.Generic;
using System;
using net_pb;

public class ExchangeShopCro
{
    //开始时间
    long startTime;
    //结束时间
    long endTime;
    //serverid
    List<PBIntKeyValue> serverIdList;

    int startServerId;
    int endServerId;

    private ExlRow libLine;
    /// <summary>
    /// 排序ID
    /// </summary>
    private int orderId;
    /// <summary>
    /// 活动开始时间
    /// </summary>
    private long activityStartTime;
    /// <summary>
    /// One hour in milliseconds, because the start and end times are millisecond timestamps.
    /// </summary>
    private static readonly long OneHour = 3600 * 1000;
    public void UpdateConfig(ExlRow libLine)
    {
        this.libLine = libLine;
        // A null row keeps the earlier times and server list.
        if (libLine == null)
        {
            return;
        }
        this.orderId = int.Parse(libLine.GetRowField(ExlField_ActivityTab.TabID).ToString());
        activityStartTime = DateTimeExtend.ToTimeStamp(libLine.GetRowField(ExlField_ActivityTab.StartTime).ToString());
        startTime = activityStartTime;
        int continueTime = int.Parse(libLine.GetRowField(ExlField_ActivityTab.ContinueTime).ToString());
        // Example: a ContinueTime of 48 gives endTime = start + 172,800,000 ms.
        endTime = activityStartTime + (continueTime * OneHour);

        if (serverIdList == null)
        {
            serverIdList = new List<PBIntKeyValue>();
        }
        serverIdList.Clear();
        // Expects "a,b|c,d" pairs; a part that does not split into exactly two values is skipped,
        // and int.Parse throws on non-numeric text.
        string[] shipInfo = libLine.GetRowField(ExlField_ActivityTab.ServerId).ToString().Split('|');
        for (int a = 0; a < shipInfo.Length; a++)
        {
            string[] valueArray = shipInfo[a].Split(',');
            if (valueArray.Length == 2)
            {
                int zNo = int.Parse(valueArray[0]);
                int aNo = int.Parse(valueArray[1]);
                PBIntKeyValue pbKey = new PBIntKeyValue();
                pbKey.key = zNo;
                pbKey.value = aNo;
                serverIdList.Add(pbKey);
            }
        }
    }

    /// <summary>
    /// 获取实际是否有开启的活动
    /// </summary>
    /// <returns></returns>
    public bool IfOpenAtlastType()
    {
        // Scans rows in order and stops at the first row whose ranges include this server and
        // whose window contains the current server time. For example, a start 30 s in the future
        // gives startTime 30, so that row is not open.
        bool IsOpen = false;
        int rows = ExlDataMgr.ActivityTab.GetRowCount();
        for (int i = 0; i < rows; i++)
        {
            ExlRow libLine = ExlDataMgr.ActivityTab.GetRowByIndex(i);
            UpdateConfig(libLine);
            IsOpen = IsShowIp();
            if (IsOpen)
            {
                int endTime = (int)((GetEndTime() - Game.GetServerTimeMilliseconds()) / 1000);
                int startTime = (int)((GetStartTime() - Game.GetServerTimeMilliseconds()) / 1000);
                // Integer division truncates toward zero, so less than one second before the end
                // still gives 0 and counts as open.
                if (endTime < 0 || startTime > 0)
                {
                    IsOpen = false;
                }
                else
                {
                    IsOpen = true;
                    break;
                }
            }
        }
        return IsOpen;
    }
    /// <summary>
    /// 当前物资商店是否开启
    /// </summary>
    /// <returns></returns>
    public bool IsOpenMunitionsShop()
    {
        // Returns false as soon as the server lies outside any well-formed pair. Example: with
        // "1,100|50,200", server 120 fails the first pair. The result is true only when the server
        // is inside every pair, or when no pair is well formed.
        int serverId = Singleton<Game>.Instance.CurrentServerId;
        string[] shipInfo = ExlField_GameConfig.GetArg1(222).Split('|');
        for (int a = 0; a < shipInfo.Length; a++)
        {
            string[] valueArray = shipInfo[a].Split(',');
            if (valueArray.Length == 2)
            {
                int zNo = int.Parse(valueArray[0]);
                int aNo = int.Parse(valueArray[1]);
                if (serverId < zNo || serverId > aNo)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 固定类型判断是否开启
    /// </summary>
    /// <returns></returns>
    public bool ISOpenAtlastType(int TyoeID)
    {
        // Looks only at the end time, not the server ranges or the start time; a missing row
        // leaves the earlier config in place.
        bool IsOpen = false;
        ExlRow libLine = ExlDataMgr.ActivityTab.GetRowById(TyoeID);
        UpdateConfig(libLine);
        int endTime = (int)((GetEndTime() - Game.GetServerTimeMilliseconds()) / 1000);
        if (endTime < 0)
        {
            IsOpen = false;
        }
        else
        {
            IsOpen = true;
        }
        return IsOpen;
    }
    //获取开始时间
    public long GetStartTime()
    {
        return startTime;
    }
    //获取结束时间
    public long GetEndTime()
    {
        return endTime;
    }

    public bool IsShowIp()
    {
        // The ranges are inclusive at both ends; a list that was never configured gives false.
        bool issave = false;
        if (serverIdList != null)
        {
            for (int a = 0; a < serverIdList.Count; a++)
            {
                if (Singleton<Game>.Instance.CurrentServerId >= serverIdList[a].key && Singleton<Game>.Instance.CurrentServerId <= serverIdList[a].value)
                {
                    issave = true;
                    break;
                }
            }
        }
        if (!issave)
        {
            return false;
        }
        return true;
    }
}
