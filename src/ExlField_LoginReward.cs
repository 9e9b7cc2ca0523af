/*
 * Maps a login time to LoginReward rows. Each row covers a window from CollectionTime up to, but
 * not including, EndTime, and the largest EndTime marks when every reward window has closed.
 * Single rows are also read by id for their day count.
 */
using UnityEngine;


public class ExlField_LoginReward
{
	public static readonly int ID;
    public static readonly int CollectionTime;
    public static readonly int EndTime;
    public static readonly int ItemId;
    public static readonly int ItemNumber;
    public static readonly int ItemType;
    public static readonly int MessageId;
    public static readonly int Push;
    public static readonly int Days;

	static ExlField_LoginReward()
	{
		ExlData xmlData = ExlDataMgr.LoginReward;
		
		if(xmlData != null)
		{
			xmlData.GetFieldByName("ID", out ID);
            xmlData.GetFieldByName("CollectionTime", out CollectionTime);
            xmlData.GetFieldByName("EndTime", out EndTime);
            xmlData.GetFieldByName("ItemId", out ItemId);
            xmlData.GetFieldByName("ItemNumber", out ItemNumber);
            xmlData.GetFieldByName("ItemType", out ItemType);
            xmlData.GetFieldByName("MessageId", out MessageId);
            xmlData.GetFieldByName("Push", out Push);
			xmlData.GetFieldByName("Days", out Days);
		}
	}

    /// <summary>
    /// Returns the largest EndTime across all rows. It returns 0 when the table is missing or
    /// empty; values of 0 or below never replace the starting 0.
    /// </summary>
    public static int GetRewardEndTime() 
    {
        ExlData data = ExlDataMgr.LoginReward;
        if (data == null)
        {
            return 0;
        }
        ExlRow row = null;
        int endTime = 0;
        int time = 0;
        for (int i = 0; i < data.GetRowCount(); i++)
        {
            row = data.GetRowByIndex(i);
            if (row != null)
            {
                time = (int)row.GetRowField(EndTime);
                if (time > endTime)
                {
                    endTime = time;
                }
            }
        }
        return endTime;
    }

    /// <summary>
    /// A negative time gives id 1 without reading the table. Otherwise the first row in table order
    /// whose window contains the time wins, so with windows 0–100 and 100–200, time 100 falls in
    /// the second. When nothing matches, the result is -1.
    /// </summary>
    public static int GetRewardIdByTime(float thistime)
    {
        if (thistime < 0)
        {
            return 1;
        }

        ExlData data = ExlDataMgr.LoginReward;
        ExlRow row = null;
        int startTime = 0;
        int endTime = 0;
        for (int i = 0; i < data.GetRowCount(); i++)
        {
            row = data.GetRowByIndex(i);
            if (row != null)
            {
                startTime = (int)row.GetRowField(CollectionTime);
                endTime = (int)row.GetRowField(EndTime);
                if (thistime >= startTime && thistime < endTime)
                {
                    return (int)row.GetRowField(ID);
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Unknown ids default to 1 day.
    /// </summary>
    public static int GetKeepDays(int id)
    {
        ExlRow row = ExlDataMgr.LoginReward.GetRowById(id);
        if (row != null)
        {
            return (int)row.GetRowField(Days);
        }
        return 1;
    }
}
