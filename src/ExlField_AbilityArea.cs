/*
 * Caches the column indices of the AbilityArea table and answers lookups keyed by an ability-area
 * building ID and a level or count. The static constructor resolves each column name once through
 * GetFieldByName, and every lookup then reads cells by those indices instead of by name.
 * GetBuildingLinebyIDAndLevel is the shared row finder that the per-level getters build on.
 * GetNextAppointLv and GetNeedLv scan the table themselves, so their results depend on the order
 * in which rows appear. A missing row yields 0, except in GetMaxExperenceLevel, which yields -1.
 */
using UnityEngine;

/// <summary>
/// 　　功能： 保存 ExcelRow 某些列的索引；
/// 　效果：　将Excelrow中要读取的列名直接改为索引值读取，避免每次运行时从列名开始搜索，影响性能
/// </summary>

public class ExlField_AbilityArea
{
    public static readonly int ID;
    public static readonly int AbilityAreaID ;
    public static readonly int Level ;
    public static readonly int Types_1 ;
    public static readonly int ID_1  ;
    public static readonly int Value_1 ;
    public static readonly int Types_2 ;
    public static readonly int ID_2 ;
    public static readonly int Value_2 ;
    public static readonly int Types_3 ;
    public static readonly int ID_3 ;
    public static readonly int Value_3 ;
    public static readonly int Types_4 ;
    public static readonly int ID_4 ;
    public static readonly int Value_4 ;
    public static readonly int Types_5 ;
    public static readonly int ID_5 ;
    public static readonly int Value_5 ;
    public static readonly int Power ;
    public static readonly int GeniusBoosts_1 ;
    public static readonly int Num_1 ;
    public static readonly int GeniusBoosts_2 ;
    public static readonly int Num_2 ;
    public static readonly int GeniusBoosts_3 ;
    public static readonly int Num_3 ;
    public static readonly int MaximumQuantity ;
    
    
    
    /// <summary>
    /// Runs once, on first use of any static member of the class. If ExlDataMgr.AbilityArea is
    /// still null at that moment, no index is assigned and every field keeps its default of 0, so
    /// the table has to be loaded before this class is first touched.
    /// </summary>
    static ExlField_AbilityArea()
    {
        ExlData excelData = ExlDataMgr.AbilityArea;
        if( excelData != null)
        {
            
            excelData.GetFieldByName("ID", out ID);
            excelData.GetFieldByName("AbilityAreaID",out AbilityAreaID);
            excelData.GetFieldByName("Level",out Level);
            excelData.GetFieldByName("Types_1",out Types_1);
            excelData.GetFieldByName("ID_1",out ID_1);
            excelData.GetFieldByName("Value_1",out Value_1);
            excelData.GetFieldByName("Types_2",out Types_2);
            excelData.GetFieldByName("ID_2",out ID_2);
            excelData.GetFieldByName("Value_2",out Value_2);
            excelData.GetFieldByName("Types_3",out Types_3);
            excelData.GetFieldByName("ID_3",out ID_3);
            excelData.GetFieldByName("Value_3",out Value_3);
            excelData.GetFieldByName("Types_4",out Types_4);
            excelData.GetFieldByName("ID_4",out ID_4);
            excelData.GetFieldByName("Value_4",out Value_4);
            excelData.GetFieldByName("Types_5",out Types_5);
            excelData.GetFieldByName("ID_5",out ID_5);
            excelData.GetFieldByName("Value_5",out Value_5);
            excelData.GetFieldByName("Power",out Power);
            excelData.GetFieldByName("GeniusBoosts_1",out GeniusBoosts_1);
            excelData.GetFieldByName("Num_1",out Num_1);
            excelData.GetFieldByName("GeniusBoosts_2",out GeniusBoosts_2);
            excelData.GetFieldByName("Num_2",out Num_2);
            excelData.GetFieldByName("GeniusBoosts_3",out GeniusBoosts_3);
            excelData.GetFieldByName("Num_3",out Num_3);
            excelData.GetFieldByName("MaximumQuantity",out MaximumQuantity);
            
        }
        
    }
    
    /// <summary>
    /// Scans rows in table order and returns the first row whose AbilityAreaID and Level both
    /// match, so any duplicate pair further down is never reached. It returns null when nothing
    /// matches, and each caller below turns that into its own default.
    /// </summary>
    public static ExlRow GetBuildingLinebyIDAndLevel(int buildingID,int lv)
    {
        for (int i=0; i< ExlDataMgr.AbilityArea.GetRowCount(); i++)
        {
            ExlRow exlRow = ExlDataMgr.AbilityArea.GetRowByIndex(i);
            if(exlRow != null)
            {
                if ((int)exlRow.GetRowField(AbilityAreaID) == buildingID
                    &&(int)exlRow.GetRowField(Level) == lv)
                {
                    return exlRow;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the matching row's MaximumQuantity, or 0 when the building has no row at that level.
    /// </summary>
    public static int GetAppointCount(int buildingID, int lv)
    {
        ExlRow exlRow = GetBuildingLinebyIDAndLevel(buildingID, lv);
        if (exlRow == null)
            return 0;
        return (int)exlRow.GetRowField(MaximumQuantity);
    }
    /// <summary>
    /// Walks this building's rows in table order. The first row at level lv with a nonzero
    /// MaximumQuantity sets next. The first later row whose quantity is exactly next + 1 supplies
    /// the returned level. Example: quantities 1, 1, 2, 2 at levels 1 to 4 with lv = 1 give next =
    /// 1, so level 3 is returned. Rows placed before the lv row are never considered, and 0 means
    /// no such row.
    /// </summary>
    public static int GetNextAppointLv(int buildingID, int lv)
    {
        int next = 0;
        for (int i = 0; i < ExlDataMgr.AbilityArea.GetRowCount(); i++)
        {
            ExlRow exlRow = ExlDataMgr.AbilityArea.GetRowByIndex(i);
            if (exlRow != null)
            {
                if ((int)exlRow.GetRowField(AbilityAreaID) == buildingID)
                {
                    int count = (int)exlRow.GetRowField(MaximumQuantity);
                    if ((int)exlRow.GetRowField(Level) == lv && next == 0)
                    {
                        next = count;
                    }
                    if (next != 0 && next+1 == count)
                    {
                        return (int)exlRow.GetRowField(Level);
                    }
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Returns the Level of the first row, in table order, where this building's MaximumQuantity
    /// equals AppointCount, or 0 if there is none.
    /// </summary>
    public static int GetNeedLv(int buildingID, int AppointCount)
    {
        for (int i = 0; i < ExlDataMgr.AbilityArea.GetRowCount(); i++)
        {
            ExlRow exlRow = ExlDataMgr.AbilityArea.GetRowByIndex(i);
            if (exlRow != null)
            {
                if ((int)exlRow.GetRowField(AbilityAreaID) == buildingID)
                {
                    int count = (int)exlRow.GetRowField(MaximumQuantity);
                    if (count == AppointCount)
                    {
                        return (int)exlRow.GetRowField(Level);
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Reads Num_1 directly, without checking which boost GeniusBoosts_1 names; -1 marks a missing
    /// row.
    /// </summary>
    public static int GetMaxExperenceLevel(int buildingID, int lv)
    {
        ExlRow exlRow = GetBuildingLinebyIDAndLevel(buildingID,lv);
        if ( exlRow != null)
        {
            return (int)exlRow.GetRowField(Num_1);
        }
        return -1;
    }
    /// <summary>
    /// Reads Num_2 directly, whatever GeniusBoosts_2 holds, and returns 0 for a missing row.
    /// </summary>
    public static int GetExperenceRate(int buildingID, int lv)
    {
        ExlRow exlRow = GetBuildingLinebyIDAndLevel(buildingID, lv);
        if (exlRow != null)
        {
            return (int)exlRow.GetRowField(Num_2);
        }
        return 0;
    }
    /// <summary>
    /// Compares the enum's integer value with the three GeniusBoosts slots in order and returns the
    /// Num paired with the first match, so a boost listed twice yields the earlier slot's value. It
    /// returns 0 when the row is missing or no slot holds the boost.
    /// </summary>
    public static int GetBoost(int buildingID, int lv,BoostsEnum boostenum)
    {
        ExlRow exlRow = GetBuildingLinebyIDAndLevel(buildingID, lv);
        if (exlRow != null)
        {
            if ((int)exlRow.GetRowField(GeniusBoosts_1) == (int)boostenum)
            {
                return (int)exlRow.GetRowField(Num_1);
            }
            if ((int)exlRow.GetRowField(GeniusBoosts_2) == (int)boostenum)
            {
                return (int)exlRow.GetRowField(Num_2);
            }
            if ((int)exlRow.GetRowField(GeniusBoosts_3) == (int)boostenum)
            {
                return (int)exlRow.GetRowField(Num_3);
            }
        }
        return 0;
    }
}
