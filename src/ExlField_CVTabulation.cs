/*
 * Gives static column handles for the CVTabulation table and one query over it. The static
 * constructor fills each handle once through GetFieldByName, before the first use of any member,
 * and leaves them all 0 if ExlDataMgr.CVTabulation is null. GetCVListByStartLevel then passes the
 * Arg1 handle to GetRowField for every row.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// CV兑换表的ID 
/// </summary>
public class ExlField_CVTabulation
{
    static ExlField_CVTabulation()
    {
        ExlData data = ExlDataMgr.CVTabulation;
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
        // Rows are added in index order, and no match gives an empty list rather than null.
        List<ExlRow> CVList = new List<ExlRow>();
        for (int i = 0; i < ExlDataMgr.CVTabulation.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.CVTabulation.GetRowByIndex(i);
            // The argument is compared with the Arg1 cell only; Arg2 to Arg8 are not read here.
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
