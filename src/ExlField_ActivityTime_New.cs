/*
 * Caches the column indices of the ActivityTime_New table, registering the same column names as
 * ExlField_ActivityTime plus Show. It has no lookup methods.
 */
using UnityEngine;


public class ExlField_ActivityTime_New
{
    public static readonly int ID;
    public static readonly int Order ;
    public static readonly int StartTime ;
    public static readonly int ContentId ;
    public static readonly int WorkServer ;
    public static readonly int Startdown ;
    public static readonly int ContinueTime ;
    public static readonly int Show;
    
    
    
    /// <summary>
    /// Runs on first use; a null table leaves every index, Show included, at 0.
    /// </summary>
    static ExlField_ActivityTime_New()
    {
        ExlData excelData = ExlDataMgr.ActivityTime_New;
        if( excelData != null)
        {
            
            excelData.GetFieldByName("ID", out ID);
            excelData.GetFieldByName("Order",out Order);
            excelData.GetFieldByName("StartTime",out StartTime);
            excelData.GetFieldByName("ContentId",out ContentId);
            excelData.GetFieldByName("WorkServer",out WorkServer);
            excelData.GetFieldByName("Startdown", out Startdown);
            excelData.GetFieldByName("ContinueTime", out ContinueTime);
            excelData.GetFieldByName("Show", out Show);
        }

    }
}
