/*
 * Caches the column indices of the AbilityAreaBuiding table and answers lookups for one building.
 * GetLineByBuildingId finds the row for a building ID, and each getter reads one cell from that
 * row, falling back to 0 or an empty string when the building is absent.
 * GetPrepositionNameByBuildingID chains two lookups: it first fetches the prerequisite ID, then
 * reads that building's own row.
 */
using UnityEngine;

/// <summary>
/// 　　功能： 保存 ExcelRow 某些列的索引；
/// 　效果：　将Excelrow中要读取的列名直接改为索引值读取，避免每次运行时从列名开始搜索，影响性能
/// </summary>

public class ExlField_AbilityAreaBuiding  
{
    public static readonly int ID;
    public static readonly int BuildingId ;
    public static readonly int CoordinateX ;
    public static readonly int CoordinateY ;
    public static readonly int CoordinateZ ;
    public static readonly int BuildingTextScale ;
    public static readonly int BuildingText ;
    public static readonly int BuildingTextPos ;
    public static readonly int BuildingFindPos ;
    public static readonly int PosDeviation ;
    public static readonly int Pictures ;
    public static readonly int ItemBox ;
    public static readonly int IconPositionY;
    public static readonly int PrepositionID;
    public static readonly int PrepositionLv;
    
    
    
    /// <summary>
    /// Runs on first use of the class; if the table is null, every index stays at 0. The
    /// BuildingFindPos field is filled from the column named FindBuildingPos, so renaming either
    /// side has to keep that pairing.
    /// </summary>
    static ExlField_AbilityAreaBuiding()
    {
        ExlData excelData = ExlDataMgr.AbilityAreaBuiding;
        if( excelData != null)
        {
            
            excelData.GetFieldByName("ID", out ID);
            excelData.GetFieldByName("BuildingId",out BuildingId);
            excelData.GetFieldByName("CoordinateX",out CoordinateX);
            excelData.GetFieldByName("CoordinateY",out CoordinateY);
            excelData.GetFieldByName("CoordinateZ",out CoordinateZ);
            excelData.GetFieldByName("BuildingTextScale",out BuildingTextScale);
            excelData.GetFieldByName("BuildingText",out BuildingText);
            excelData.GetFieldByName("BuildingTextPos",out BuildingTextPos);
            excelData.GetFieldByName("FindBuildingPos",out BuildingFindPos);
            excelData.GetFieldByName("PosDeviation",out PosDeviation);
            excelData.GetFieldByName("Pictures",out Pictures);
            excelData.GetFieldByName("ItemBox",out ItemBox);
            excelData.GetFieldByName("IconPositionY",out IconPositionY);
            excelData.GetFieldByName("PrepositionID",out PrepositionID);
            excelData.GetFieldByName("PrepositionLv",out PrepositionLv);
        }
        
    }
    
    /// <summary>
    /// Scans rows linearly and returns the first row whose BuildingId equals the argument, or null.
    /// Later rows with a duplicate building ID are unreachable.
    /// </summary>
    public static ExlRow GetLineByBuildingId(int buildingID)
    {
        for (int i=0; i< ExlDataMgr.AbilityAreaBuiding.GetRowCount(); i++)
        {
            ExlRow exlRow = ExlDataMgr.AbilityAreaBuiding.GetRowByIndex(i);
            if(exlRow != null)
            {
                if ((int)exlRow.GetRowField(BuildingId) == buildingID)
                {
                    return exlRow;
                }
            }
        }
        return null;
    }
    public static string GetNameByBuildingID(int buildingID)
    {
        ExlRow exlRow = GetLineByBuildingId(buildingID);
        if (exlRow != null)
        {
            // The cell's text goes through ExlDataMgr.GetTranslation rather than being returned as
            // stored.
            return ExlDataMgr.GetTranslation(exlRow.GetRowField(BuildingText).ToString());
        }
        return string.Empty;
    }
    public static int GetItemBoxByBuildingID(int buildingID)
    {
        ExlRow exlRow = GetLineByBuildingId(buildingID);
        if (exlRow != null)
        {
            return (int)exlRow.GetRowField(ItemBox);
        }
        return 0;
    }
    public static int GetPrepositionIDByBuildingID(int buildingID)
    {
        ExlRow exlRow = GetLineByBuildingId(buildingID);
        if (exlRow != null)
        {
            return (int)exlRow.GetRowField(PrepositionID);
        }
        return 0;
    }
    public static string GetPrepositionNameByBuildingID(int buildingID)
    {
        // The prerequisite ID from the first lookup becomes the building ID of the second. When
        // the building has no row, that ID is 0, and the result is empty unless some row has
        // BuildingId 0.
        ExlRow exlRow = GetLineByBuildingId(GetPrepositionIDByBuildingID(buildingID));
        if (exlRow != null)
        {
            // Returns the prerequisite's BuildingText cell as stored, without the GetTranslation
            // step that GetNameByBuildingID applies.
            return exlRow.GetRowField(BuildingText).ToString();
        }
        return string.Empty;
    }
    public static int GetPrepositionLvByBuildingID(int buildingID)
    {
        ExlRow exlRow = GetLineByBuildingId(buildingID);
        if (exlRow != null)
        {
            return (int)exlRow.GetRowField(PrepositionLv);
        }
        return 0;
    }
    public static string GetFindPosByBuildingID(int buildingID)
    {
        ExlRow exlRow = GetLineByBuildingId(buildingID);
        if (exlRow != null)
        {
            // Returns the cell as raw text; any parsing of the position is left to the caller.
            return exlRow.GetRowField(BuildingFindPos).ToString();
        }
        return string.Empty;
    }
}
