/*
 * Caches the column indices of the ActivityTime table and exposes single-cell getters for a row
 * fetched with GetRowById. Each getter does its own lookup and returns 0 or an empty string when
 * the row is missing, so several calls for one activity repeat the lookup.
 */
using UnityEngine;


public class ExlField_ActivityTime
{
    public static readonly int ID;
    public static readonly int Order ;
    public static readonly int StartTime ;
    public static readonly int ContentId ;
    public static readonly int WorkServer ;
    public static readonly int Startdown ;
    public static readonly int ContinueTime ;
    
    
    
    static ExlField_ActivityTime()
    {
        ExlData excelData = ExlDataMgr.ActivityTime;
        if( excelData != null)
        {
            
            excelData.GetFieldByName("ID", out ID);
            excelData.GetFieldByName("Order",out Order);
            excelData.GetFieldByName("StartTime",out StartTime);
            excelData.GetFieldByName("ContentId",out ContentId);
            excelData.GetFieldByName("WorkServer",out WorkServer);
            excelData.GetFieldByName("Startdown", out Startdown);
            excelData.GetFieldByName("ContinueTime", out ContinueTime);
        }
    }

    /// <summary>
    /// Inside these methods, the parameter ContentId hides the static column index of the same
    /// name. Here ContentId is the row ID passed to GetRowById, not a column index.
    /// </summary>
    public static int GetStartdownByContentId(int ContentId)
    {
        ExlRow exlRow = ExlDataMgr.ActivityTime.GetRowById(ContentId);
        if (exlRow != null)
        {
            return (int)exlRow.GetRowField(Startdown);
        }
        return 0;
    }
    public static int GetContinueTimeByContentId(int ContentId)
    {
        ExlRow exlRow = ExlDataMgr.ActivityTime.GetRowById(ContentId);
        if (exlRow != null)
        {
            return (int)exlRow.GetRowField(ContinueTime);
        }
        return 0;
    }
    public static string GetStartTimeByContentId(int ContentId)
    {
        ExlRow exlRow = ExlDataMgr.ActivityTime.GetRowById(ContentId);
        if (exlRow != null)
        {
            return exlRow.GetRowField(StartTime).ToString();
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns the row's Order cell as the activity ID.
    /// </summary>
    public static int GetActivityIdByContentId(int ContentId)
    {
        ExlRow exlRow = ExlDataMgr.ActivityTime.GetRowById(ContentId);
        if (exlRow != null)
        {
            return (int)exlRow.GetRowField(Order);
        }
        return 0;
    }
    /// <summary>
    /// Reads the same StartTime cell as GetStartTimeByContentId and returns it as raw text.
    /// </summary>
    public static string GetDate(int ContentId)
    {
        ExlRow exlRow = ExlDataMgr.ActivityTime.GetRowById(ContentId);
        if (exlRow != null)
        {
            return exlRow.GetRowField(StartTime).ToString();
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns the WorkServer cell as raw text; any splitting into individual servers is left to
    /// the caller.
    /// </summary>
    public static string GetWorkServer(int ContentId)
    {
        ExlRow exlRow = ExlDataMgr.ActivityTime.GetRowById(ContentId);
        if (exlRow != null)
        {
            return exlRow.GetRowField(WorkServer).ToString();
        }
        return string.Empty;
    }
}
