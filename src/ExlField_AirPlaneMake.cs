/*
 * Caches the column indices of the AirPlaneMake table and offers lookups between chip rows and the
 * planes they make. GetMakePlaneID goes from a row fetched by ID to its MakePlaneID, and
 * GetMakeChipID goes back by scanning every row for that plane ID. The remaining getters return
 * the raw Res or text_1 cells.
 */
using UnityEngine;

/// <summary>
/// 　　功能： 保存 ExcelRow 某些列的索引；
/// 　效果：　将Excelrow中要读取的列名直接改为索引值读取，避免每次运行时从列名开始搜索，影响性能
/// </summary>

public class ExlField_AirPlaneMake
{
    public static readonly int ChipID;
    public static readonly int ChipType ;
    public static readonly int UnlockBuildingID ;
    public static readonly int ChipName ;
    public static readonly int ChipNum ;
    public static readonly int ChipQua ;
    public static readonly int ChipStart ;
    public static readonly int WayText;
    public static readonly int MakePlaneID ;
    public static readonly int MakePlanePro ;
    public static readonly int OriginalTime ;
    public static readonly int Sell ;
    public static readonly int Res ;
    public static readonly int Need_Material;
    public static readonly int Material_Num;
    public static readonly int NeedUranium;
    public static readonly int text_1;
    public static readonly int IfShow;
    public static readonly int EvolutionaryQuality;
    
    
    /// <summary>
    /// Runs on first use of the class; if ExlDataMgr.AirPlaneMake is null, every index keeps its
    /// default of 0.
    /// </summary>
    static ExlField_AirPlaneMake()
    {
        ExlData excelData = ExlDataMgr.AirPlaneMake;
        if( excelData != null)
        {
            
            excelData.GetFieldByName("ChipID", out ChipID);
            excelData.GetFieldByName("ChipType",out ChipType);
            excelData.GetFieldByName("UnlockBuildingID",out UnlockBuildingID);
            excelData.GetFieldByName("ChipName",out ChipName);
            excelData.GetFieldByName("ChipNum",out ChipNum);
            excelData.GetFieldByName("ChipQua",out ChipQua);
            excelData.GetFieldByName("ChipStart",out ChipStart);
            excelData.GetFieldByName("WayText",out WayText);
            excelData.GetFieldByName("MakePlaneID",out MakePlaneID);
            excelData.GetFieldByName("MakePlanePro",out MakePlanePro);
            excelData.GetFieldByName("OriginalTime",out OriginalTime);
            excelData.GetFieldByName("Sell",out Sell);
            excelData.GetFieldByName("Res",out Res);
            excelData.GetFieldByName("Need_Material",out Need_Material);
            excelData.GetFieldByName("Material_Num",out Material_Num);
            excelData.GetFieldByName("NeedUranium",out NeedUranium);
            excelData.GetFieldByName("text_1",out text_1);
            excelData.GetFieldByName("IfShow",out IfShow);
            excelData.GetFieldByName("EvolutionaryQuality", out EvolutionaryQuality);
            

        }
        
    }
    
    /// <summary>
    /// Returns the MakePlaneID cell of the row that GetRowById finds, or 0 for an unknown ID.
    /// </summary>
    public static int GetMakePlaneID(int id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlaneMake.GetRowById(id);
        if (exlRow != null)
        {
            return (int)exlRow.GetRowField(MakePlaneID);
        }
        return 0;
    }
    /// <summary>
    /// Performs the reverse lookup by linear scan, returning the ChipID of the first row whose
    /// MakePlaneID equals planeId. If several chips make the same plane, only the first in table
    /// order is found; the result is 0 when none does.
    /// </summary>
    public static int GetMakeChipID(int planeId)
    {
        for (int i=0; i< ExlDataMgr.AirPlaneMake.GetRowCount(); i++)
        {
            ExlRow exlRow = ExlDataMgr.AirPlaneMake.GetRowByIndex(i);
            if(exlRow != null)
            {
                if ((int)exlRow.GetRowField(MakePlaneID) == planeId )
                {
                    return (int)exlRow.GetRowField(ChipID);
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Returns the raw Res cell text, or null rather than an empty string for an unknown ID.
    /// </summary>
    public static string GetRes(int id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlaneMake.GetRowById(id);
        if (exlRow != null)
        {
            return exlRow.GetRowField(Res).ToString();
        }
        return null;
    }
    /// <summary>
    /// Returns the text_1 cell untranslated, or an empty string for an unknown ID.
    /// </summary>
    public static string GetShowFrom(int id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlaneMake.GetRowById(id);
        if (exlRow != null)
        {
            return exlRow.GetRowField(text_1).ToString();
        }
        return string.Empty;
    }
    
}
