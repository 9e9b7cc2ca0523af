/*
 * Gives column handles for the CvIntegralExplain table and a filter on its Arg1 cell. The static
 * constructor fills them once, before any member is used, and leaves them 0 if
 * ExlDataMgr.CvIntegralExplain is null. GetCVListByStartLevel walks every row in index order and
 * collects those whose Arg1 equals the argument.
 */
using System.Collections.Generic;

/// <summary>
/// CV兑换表的ID 
/// </summary>
public class ExlField_CvIntegralExplain
{
    static ExlField_CvIntegralExplain()
    {
        ExlData data = ExlDataMgr.CvIntegralExplain;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Arg1", out Arg1);
            data.GetFieldByName("Arg2", out Arg2);
            data.GetFieldByName("Arg3", out Arg3);
            data.GetFieldByName("Arg4", out Arg4);
            data.GetFieldByName("Arg5", out Arg5);
            data.GetFieldByName("Arg6", out Arg6);
            data.GetFieldByName("Arg7", out Arg7);
            data.GetFieldByName("Arg8", out Arg8);
        }
    }

    /// <summary>
    /// 以startIntegral获得可兑换列表
    /// </summary>
    /// <returns></returns>
    public static List<ExlRow> GetCVListByStartLevel(int StartLevel)
    {
        // With no matching row, the result is an empty list rather than null.
        List<ExlRow> CVList = new List<ExlRow>();
        for (int i = 0; i < ExlDataMgr.CvIntegralExplain.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.CvIntegralExplain.GetRowByIndex(i);
            // Only Arg1 is compared; Arg2 to Arg8 are not read here.
            if (StartLevel == (int)row.GetRowField(Arg1))
            {
                CVList.Add(row);
            }
        }
        return CVList;
    }

    public static readonly int ID;
    public static readonly int Arg1;
    public static readonly int Arg2;
    public static readonly int Arg3;
    public static readonly int Arg4;
    public static readonly int Arg5;
    public static readonly int Arg6;
    public static readonly int Arg7;
    public static readonly int Arg8;
}  
