/*
 * Holds the column indices of the strategy table and readers that fetch a row by id. Numeric cells
 * go through ToString and int.Parse, text cells are returned untranslated, and a miss yields 0,
 * the string "null" or false. GetIfInterlinkage reads the IfInterlinkage flag and
 * GetInterlinkageId reads InterlinkageStrategyID from the same row. The class derives from
 * MonoBehaviour, but only GetID needs an instance; every other member is static.
 */
using System;
using UnityEngine;



/// <summary>
/// 战术表
/// </summary>
public class ExlField_Strategy : MonoBehaviour
{

    public static readonly int ID;

    public static readonly int StrategyID;

    public static readonly int TextTitle;

    public static readonly int Text;

    public static readonly int IfInterlinkage;

    public static readonly int InterlinkageStrategyID;

    static ExlField_Strategy()
    {
        ExlData Strategy = ExlDataMgr.Strategy;
        // A null ExlDataMgr.Strategy leaves all indices at 0, and the constructor runs only once.
        if (Strategy != null)
        {
            Strategy.GetFieldByName("ID", out  ID);
            Strategy.GetFieldByName("StrategyID", out  StrategyID);
            Strategy.GetFieldByName("TextTitle", out  TextTitle);
            Strategy.GetFieldByName("Text", out  Text);
            Strategy.GetFieldByName("IfInterlinkage", out  IfInterlinkage);
            Strategy.GetFieldByName("InterlinkageStrategyID", out  InterlinkageStrategyID);
        }
    }

    /// <summary>
    /// This is an instance method that returns the ID column of the row found by GetRowById, or 0.
    /// </summary>
    public int GetID(int id)
    {
        ExlRow row = ExlDataMgr.Strategy.GetRowById(id);
        if (row != null)
        {
            return int.Parse(row.GetRowField(ExlField_Strategy.ID).ToString());
        }
        return 0;
    }
    public static int GetStrategyID(int id)
    {
        ExlRow row = ExlDataMgr.Strategy.GetRowById(id);
        if (row != null)
        {
            // int.Parse throws FormatException if the cell text is not an integer.
            return int.Parse(row.GetRowField(ExlField_Strategy.StrategyID).ToString());
        }
        return 0;
    }
    public static string GetTextTitle(int id)
    {
        ExlRow row = ExlDataMgr.Strategy.GetRowById(id);
        if (row != null)
        {
            // The text is returned as stored, without GetTranslation, and a miss returns the
            // string "null".
            return row.GetRowField(ExlField_Strategy.TextTitle).ToString();
        }
        return "null";
    }
    public static string GetTextDetail(int id)
    {
        ExlRow row = ExlDataMgr.Strategy.GetRowById(id);
        if (row != null)
        {
            return row.GetRowField(ExlField_Strategy.Text).ToString();
        }
        return "null";
    }
    public static bool GetIfInterlinkage(int id)
    {
        ExlRow row = ExlDataMgr.Strategy.GetRowById(id);
        if (row != null)
        {
            // Only a cell whose text is exactly "1" counts as true; "0", "true" or an empty cell
            // all give false.
            return row.GetRowField(ExlField_Strategy.IfInterlinkage).ToString().Equals("1")? true: false;
        }
        return false;
    }

    public static int GetInterlinkageId(int id)
    {
        ExlRow row = ExlDataMgr.Strategy.GetRowById(id);
        if (row != null)
        {
            // Like the other numeric readers, this parses the cell text and returns 0 when the id
            // has no row.
            return int.Parse(row.GetRowField(ExlField_Strategy.InterlinkageStrategyID).ToString());
        }
        return 0;
    }
}
