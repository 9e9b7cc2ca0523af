/*
 * Caches the column indices of the ActivityTab table and offers a translated-name lookup for an
 * activity tab. The static constructor resolves each column once, and GetTypeName then fetches a
 * row by ID and reads its TabName cell through those indices.
 */
using UnityEngine;

/// <summary>
/// 　　功能： 保存 ExcelRow 某些列的索引；
/// 　效果：　将Excelrow中要读取的列名直接改为索引值读取，避免每次运行时从列名开始搜索，影响性能
/// </summary>

public class ExlField_ActivityTab  
{
    public static readonly int TabID;
    public static readonly int TabName ;
    public static readonly int ShowPriority ;
    public static readonly int ConsumeItemID ;
    public static readonly int SmallIcon ;
    public static readonly int AcquireText ;
    public static readonly int StartTime ;
    public static readonly int ContinueTime ;
    public static readonly int ServerId ;
    public static readonly int IfWork ;
    public static readonly int TipsText;
    public static readonly int ExchangeGroup;
    
    
    
    /// <summary>
    /// Runs on first use of the class; a null table leaves every index at 0. ExchangeGroup is
    /// filled from the column named EGroup, not from a column matching the field name.
    /// </summary>
    static ExlField_ActivityTab()
    {
        ExlData excelData = ExlDataMgr.ActivityTab;
        if( excelData != null)
        {
            
            excelData.GetFieldByName("TabID", out TabID);
            excelData.GetFieldByName("TabName",out TabName);
            excelData.GetFieldByName("ShowPriority",out ShowPriority);
            excelData.GetFieldByName("ConsumeItemID",out ConsumeItemID);
            excelData.GetFieldByName("SmallIcon",out SmallIcon);
            excelData.GetFieldByName("AcquireText",out AcquireText);
            excelData.GetFieldByName("StartTime",out StartTime);
            excelData.GetFieldByName("ContinueTime",out ContinueTime);
            excelData.GetFieldByName("ServerId",out ServerId);
            excelData.GetFieldByName("IfWork",out IfWork);
            excelData.GetFieldByName("TipsText", out TipsText);
            excelData.GetFieldByName("EGroup", out ExchangeGroup);

        }
        
    }

    /// <summary>
    /// Passes TabName through GetTranslation, and returns an empty string when GetRowById finds no
    /// row.
    /// </summary>
    public static string GetTypeName(int typeId)
    {
        ExlRow exlRow = ExlDataMgr.ActivityTab.GetRowById(typeId);
        if (exlRow != null)
        {
            return ExlDataMgr.GetTranslation(exlRow.GetRowField(TabName).ToString());
        }
        return string.Empty;
    }
}
