/*
 * Resolves ExclusiveTime column indexes (OrderId, StarTime, EndTime, PlaceId) once and reads the
 * time cells as text. getOrderIdByStarTime maps a start-time string back to its OrderId.
 * GetStartTime and GetEndTime(int) return the raw cells by row id. GetEndTime(int, long) shifts a
 * configured span onto a caller-supplied start.
 */
using System;

public class ExlField_ExclusiveTime
{
	public static readonly int OrderId;
	public static readonly int StarTime;
	public static readonly int EndTime;
	public static readonly int PlaceId;
	
    static ExlField_ExclusiveTime()
    {
        ExlData exlData = ExlDataMgr.ExclusiveTime;
        if(exlData != null)
        {
			exlData.GetFieldByName("OrderId", out OrderId) ;
			exlData.GetFieldByName("StarTime", out StarTime) ;
			exlData.GetFieldByName("EndTime", out EndTime) ;
			exlData.GetFieldByName("PlaceId", out PlaceId) ;
        }
    }

    public static int getOrderIdByStarTime(string startTime)
    {
        // Stays 0 when no row's StarTime text equals startTime exactly; the match is an ordinal
        // string compare with no date parsing.
        int starOrderId = 0;
        for (int i = 0; i < ExlDataMgr.ExclusiveTime.RowList.Length; i++)
        {
            ExlRow row = ExlDataMgr.ExclusiveTime.RowList[i];
            if (row.GetRowField(StarTime).ToString().Equals(startTime))
            {
                starOrderId = (int)row.GetRowField(OrderId);
                break;
            }
        }
        return starOrderId;
    }

    public static string GetStartTime(int orderId)
    {
        ExlRow row = ExlDataMgr.ExclusiveTime.GetRowById(orderId);
        if(row!=null)
        {
            return row.GetRowField(StarTime).ToString();
        }
        return string.Empty;
    }

    public static string GetEndTime(int orderId)
    {
        ExlRow row = ExlDataMgr.ExclusiveTime.GetRowById(orderId);
        if(row!=null)
        {
            return row.GetRowField(EndTime).ToString();
        }
        return string.Empty;
    }

    public static long GetEndTime(int orderId,long startTime)
    {
		long _endTime = startTime;
        ExlRow row = ExlDataMgr.ExclusiveTime.GetRowById(orderId);
        if(row!=null)
        {
            string _startTime = row.GetRowField(StarTime).ToString();
            string _endConfigTime = row.GetRowField(EndTime).ToString();
            long l1 = DateTimeExtend.ToTimeStamp(_endConfigTime);
            long l2 = DateTimeExtend.ToTimeStamp(_startTime);

            // The span is the configured end minus the configured start, both converted by
            // DateTimeExtend.ToTimeStamp, and it is added to the caller's start. For example,
            // stamps 3600 apart on a start of 1000 give 4600; with no row for orderId, startTime
            // comes back unchanged.
            long l3 = l1 - l2;
            _endTime = l3+startTime;
        }
        return _endTime;
    }
}
