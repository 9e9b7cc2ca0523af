/*
 * Holds the column indices of the statistics table and readers that translate its text cells.
 * GetStatsName, GetText and GetStatsTypeName look rows up by row id and return the literal string
 * "null" on a miss. GetNameByStatsID, GetRankTitleName and GetRankNuber scan every row and match
 * on the StatsID column, which is separate from the ID key. GetNameByStatsID and GetRankNuber stop
 * at the first match, while GetRankTitleName keeps the last suitable one.
 */
using System;
using UnityEngine;


/// <summary>
/// 统计表结构
/// </summary>
public class ExlField_Stats
{
    /// <summary>
    /// 类型ID 主键
    /// </summary>
    public static readonly int ID;

    /// <summary>
    /// 统计ID
    /// </summary>
    public static readonly int StatsID;

    /// <summary>
    /// 统计名称
    /// </summary>
    public static readonly int StatsName;

    /// <summary>
    /// 联盟统计排行显示名称
    /// </summary>
    public static readonly int RankName;

    /// <summary>
    /// 补充说明
    /// </summary>
    public static readonly int _Text;

    /// <summary>
    /// 是否显示
    /// </summary>
    public static readonly int If_Show;

    /// <summary>
    /// 统计类型
    /// </summary>
    public static readonly int StatsType;


    /// <summary>
    /// Column index of OtherType; it is resolved like the others and is not read by any method
    /// here.
    /// </summary>
    public static readonly int OtherType;

    /// <summary>
    /// 统计类型名称
    /// </summary>
    public static readonly int StatsTypeName;

    /// <summary>
    /// 是否显示为统计排行
    /// </summary>
    public static readonly int If_Rank;

    /// <summary>
    /// 数值类型 0 数值 1 百分比
    /// </summary>
    public static readonly int ValueType;

    /// <summary>
    /// 是否显示为联盟统计排行
    /// </summary>
    public static readonly int Show_Alliance;

    /// <summary>
    /// 联盟统计排行排序方式
    /// </summary>
    public static readonly int Alliance_Rank;

    /// <summary>
    /// 统计排行榜顺序
    /// </summary>
    public static readonly int RankNumber;

    static ExlField_Stats()
    {
        // Indices come from ExlDataMgr.Stats; if it is null they all stay 0.
        ExlData Stats = ExlDataMgr.Stats;
        if (Stats != null)
        {
            Stats.GetFieldByName("ID", out  ID);
            Stats.GetFieldByName("StatsID", out  StatsID);
            Stats.GetFieldByName("StatsName", out  StatsName);
            Stats.GetFieldByName("RankName", out  RankName);
            Stats.GetFieldByName("_Text", out  _Text);
            Stats.GetFieldByName("If_Show", out  If_Show);
            Stats.GetFieldByName("StatsType", out  StatsType);
            Stats.GetFieldByName("OtherType", out  OtherType);
            Stats.GetFieldByName("StatsTypeName", out  StatsTypeName);
            Stats.GetFieldByName("If_Rank", out  If_Rank);
            Stats.GetFieldByName("ValueType", out  ValueType);
            Stats.GetFieldByName("Show_Alliance", out  Show_Alliance);
            Stats.GetFieldByName("Alliance_Rank", out  Alliance_Rank);
            Stats.GetFieldByName("RankNumber", out  RankNumber);
        }
    }

    /// <summary>
    /// The parameter named name is a row id passed to GetRowById.
    /// </summary>
    public static string GetStatsName(int name)
    {
        ExlRow row = ExlDataMgr.Stats.GetRowById(name);
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Stats.StatsName).ToString());
        }
        // A miss returns the four-letter string "null", not a null reference, so callers must
        // compare with that text to detect it.
        return "null";
    }

    public static string GetText(int text)
    {
        ExlRow row = ExlDataMgr.Stats.GetRowById(text);
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Stats._Text).ToString());
        }
        return "null";
    }

    public static string GetStatsTypeName(int name)
    {
        ExlRow row = ExlDataMgr.Stats.GetRowById(name);
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Stats.StatsTypeName).ToString());
        }
        return "null";
    }


    /// <summary>
    /// 根据统计ID匹配名称
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetNameByStatsID(int id)
    {
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.Stats.GetRowCount(); i++)
        {
            row = ExlDataMgr.Stats.GetRowByIndex(i);
            // StatsID goes through ToString and int.Parse, so number and text cells both compare.
            // The row null check lets the scan continue past empty slots.
            if (row != null && int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()) == id)
            {
                return ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Stats.StatsName).ToString());
            }
        }
        return "null";
    }

    /// <summary>
    /// 根据统计ID匹配统计排行榜的名称
    /// </summary>
    /// <param name="stateId"></param>
    /// <returns></returns>
    public static string GetRankTitleName(int stateId)
    {
        // The result is an empty string when no row matches or when every matching rank name
        // translates to "0".
        string statsRankName = string.Empty;
        // The loop never breaks, so with several rows sharing a StatsID, the last one whose
        // translated RankName is not "0" wins. For example, rows translating to "0" and then
        // "Kills" give "Kills".
        for (int i = 0; i < ExlDataMgr.Stats.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Stats.GetRowByIndex(i);
            if (row != null && int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()) == stateId)
            {
                // A translated value of "0" leaves the result unchanged. The translation is
                // computed once for the test and again for the assignment.
                if (ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Stats.RankName).ToString()) != "0")
                {
                    statsRankName = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Stats.RankName).ToString());
                }
            }
        }
        return statsRankName;
    }


    /// <summary>
    /// 获取统计排行榜的顺序
    /// </summary>
    /// <param name="stateId"></param>
    /// <returns></returns>
    public static int GetRankNuber(int stateId)
    {
        // Returns RankNumber from the first row with this StatsID, or 0 if there is none, so a
        // miss looks the same as a stored 0.
        for (int i = 0; i < ExlDataMgr.Stats.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Stats.GetRowByIndex(i);
            if (row != null && int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()) == stateId)
            {
                return (int)row.GetRowField(ExlField_Stats.RankNumber);
            }
        }
        return 0;
    }
}
