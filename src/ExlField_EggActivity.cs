/*
 * Resolves the EggActivity table's column indices and returns a row's start date, end date or
 * server ids as raw text. Each getter returns string.Empty when the id has no row, so callers get
 * an empty value rather than null.
 */
using UnityEngine;

public class ExlField_EggActivity
{
    public static readonly int ID;             //活动
    public static readonly int StartDate;          //活动开始时间
    public static readonly int OverDate;           //活动结束时间
    public static readonly int ServerID;           //活动
    /// <summary>
    /// Returns early when the table is missing, which leaves every index at 0.
    /// </summary>
    static ExlField_EggActivity()
    {
        ExlData exlData = ExlDataMgr.EggActivity;

        if (exlData == null)
        {
            return;
        }

        exlData.GetFieldByName("ID", out ID);
        exlData.GetFieldByName("StartDate", out StartDate);
        exlData.GetFieldByName("OverDate", out OverDate);
        exlData.GetFieldByName("ServerID", out ServerID);
    }

    public static string GetStartDate(int id)
    {
        ExlRow er = ExlDataMgr.EggActivity.GetRowById(id);
        if (er == null)
        {
            return string.Empty;
        }
        return er.GetRowField(StartDate).ToString();
    }

    public static string GetOverDate(int id)
    {
        ExlRow er = ExlDataMgr.EggActivity.GetRowById(id);
        if (er == null)
        {
            return string.Empty;
        }
        return er.GetRowField(OverDate).ToString();
    }

    /// <summary>
    /// Returns the ServerID cell unparsed; any splitting or matching against a server happens in
    /// the caller.
    /// </summary>
    public static string GetServerIds(int id)
    {
        ExlRow er = ExlDataMgr.EggActivity.GetRowById(id);
        if (er == null)
        {
            return string.Empty;
        }
        return er.GetRowField(ServerID).ToString();
    }
}
