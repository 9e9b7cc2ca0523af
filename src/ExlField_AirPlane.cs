/*
 * Caches the column indices of the AirPlane table and answers lookups on plane rows. The static
 * constructor resolves every column name once. Afterwards, most getters fetch a row by ID with
 * GetRowById and read one cell, while GetPlaneRowByTypeIdAndQuality scans all rows to find a plane
 * by type and quality, and GetPlaneNameByTypeId reuses it. Attack, count and power values are
 * computed from a base cell, a growth cell and the level passed in. Fallbacks for a missing row
 * differ per getter: 0, an empty string, null, 1 or 70.
 */
using UnityEngine;

/// <summary>
/// 　　功能： 保存 ExcelRow 某些列的索引；
/// 　效果：　将Excelrow中要读取的列名直接改为索引值读取，避免每次运行时从列名开始搜索，影响性能
/// </summary>

public class ExlField_AirPlane
{
    public static readonly int PlaneID;
    public static readonly int NextID;
    public static readonly int PlaneTypeID;
    public static readonly int PlaneType;
    public static readonly int PlaneTypeName;
    public static readonly int PlaneName;
    public static readonly int EquipTip;
    public static readonly int PlaneQuality;
    public static readonly int PlaneStart;
    public static readonly int Level_Max;
    public static readonly int PlaneLevel;
    public static readonly int PowerNum_1;
    public static readonly int PowerNum_2;
    public static readonly int PlaneNum_1;
    public static readonly int PlaneNum_2;
    public static readonly int AttackNum_1;
    public static readonly int AttackNum_2;
    public static readonly int AttackType;
    public static readonly int MaxNum;
    public static readonly int AttackWay;
    public static readonly int Buff_DataID;
    public static readonly int Buff_Activate;
    public static readonly int Buff_Quality;
    public static readonly int Need_Material;
    public static readonly int Material_Num;
    public static readonly int Need_Item;
    public static readonly int Item_Num;
    public static readonly int Need_Time	 ;
    public static readonly int Res;
    public static readonly int OneOfRes;
    public static readonly int ChipRes;
    public static readonly int WorldMarchAnimation;
    public static readonly int BeginTime;
    public static readonly int IntervalTime;
    public static readonly int AnimResType;
    public static readonly int AnimResPut;
    public static readonly int AnimResMaked;
    public static readonly int AnimResMaking;
    public static readonly int AnimResArgs;
    public static readonly int ItemBoxID;
    public static readonly int NeedUranium;
    public static readonly int Fire;
    public static readonly int MayDrop;
    public static readonly int DropProbability;
    public static readonly int ShopShow;
    public static readonly int ShopShowPos;
    public static readonly int DesShow;
    public static readonly int DesShowPos;
    public static readonly int EvolutionaryQuality;
    /// <summary>
    /// Runs on first use of any static member; if ExlDataMgr.AirPlane is null at that point, no
    /// index is assigned and all keep the default of 0. AnimResMaking is registered before
    /// AnimResMaked, the reverse of their declaration order, which has no effect because each name
    /// is bound to its own field.
    /// </summary>
    static ExlField_AirPlane()
    {
        ExlData excelData = ExlDataMgr.AirPlane;
        if (excelData != null)
        {
            excelData.GetFieldByName("PlaneID", out PlaneID);
            excelData.GetFieldByName("NextID", out NextID);
            excelData.GetFieldByName("PlaneTypeID", out PlaneTypeID);
            excelData.GetFieldByName("PlaneType", out PlaneType);
            excelData.GetFieldByName("PlaneTypeName", out PlaneTypeName);
            excelData.GetFieldByName("PlaneName", out PlaneName);
            excelData.GetFieldByName("EquipTip", out EquipTip);
            excelData.GetFieldByName("PlaneQuality", out PlaneQuality);
            excelData.GetFieldByName("PlaneStart", out PlaneStart);
            excelData.GetFieldByName("Level_Max", out Level_Max);
            excelData.GetFieldByName("PlaneLevel", out PlaneLevel);
            excelData.GetFieldByName("PowerNum_1", out PowerNum_1);
            excelData.GetFieldByName("PowerNum_2", out PowerNum_2);
            excelData.GetFieldByName("PlaneNum_1", out PlaneNum_1);
            excelData.GetFieldByName("PlaneNum_2", out PlaneNum_2);
            excelData.GetFieldByName("AttackNum_1", out AttackNum_1);
            excelData.GetFieldByName("AttackNum_2", out AttackNum_2);
            excelData.GetFieldByName("AttackType", out AttackType);
            excelData.GetFieldByName("MaxNum", out MaxNum);
            excelData.GetFieldByName("AttackWay", out AttackWay);
            excelData.GetFieldByName("Buff_DataID", out Buff_DataID);
            excelData.GetFieldByName("Buff_Activate", out Buff_Activate);
            excelData.GetFieldByName("Buff_Quality", out Buff_Quality);
            excelData.GetFieldByName("Need_Material", out Need_Material);
            excelData.GetFieldByName("Material_Num", out Material_Num);
            excelData.GetFieldByName("Need_Item", out Need_Item);
            excelData.GetFieldByName("Item_Num", out Item_Num);
            excelData.GetFieldByName("Need_Time", out Need_Time);
            excelData.GetFieldByName("Res", out Res);
            excelData.GetFieldByName("OneOfRes", out OneOfRes);
            excelData.GetFieldByName("ChipRes", out ChipRes);
            excelData.GetFieldByName("WorldMarchAnimation", out WorldMarchAnimation);
            excelData.GetFieldByName("BeginTime", out BeginTime);
            excelData.GetFieldByName("IntervalTime", out IntervalTime);
            excelData.GetFieldByName("AnimResType", out AnimResType);
            excelData.GetFieldByName("AnimResPut", out AnimResPut);
            excelData.GetFieldByName("AnimResMaking", out AnimResMaking);
            excelData.GetFieldByName("AnimResMaked", out AnimResMaked);
            excelData.GetFieldByName("AnimResArgs", out AnimResArgs);
            excelData.GetFieldByName("ItemBoxID", out ItemBoxID);
            excelData.GetFieldByName("NeedUranium", out NeedUranium);
            excelData.GetFieldByName("Fire", out Fire);
            excelData.GetFieldByName("MayDrop", out MayDrop);
            excelData.GetFieldByName("DropProbability", out DropProbability);
            excelData.GetFieldByName("ShopShow", out ShopShow);
            excelData.GetFieldByName("ShopShowPos", out ShopShowPos);
            excelData.GetFieldByName("DesShow", out DesShow);
            excelData.GetFieldByName("DesShowPos", out DesShowPos);
            excelData.GetFieldByName("EvolutionaryQuality", out EvolutionaryQuality);
            
        }
        
    }

    /// <summary>
    /// Returns the PlaneType cell, or 0 for an unknown ID; the separate PlaneTypeID column is read
    /// by GetPlaneTypeID.
    /// </summary>
    public static int GetAirPlaneType(int Id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(Id);
        if (exlRow != null)
        {
            return (int)exlRow.GetRowField(PlaneType);
        }
        return 0;
    }
    /// <summary>
    /// Returns the PlaneTypeID cell, the key that GetPlaneRowByTypeIdAndQuality matches on, or 0
    /// for an unknown ID.
    /// </summary>
    public static int GetPlaneTypeID(int Id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(Id);
        if (exlRow != null)
        {
            return (int)exlRow.GetRowField(PlaneTypeID);
        }
        return 0;
    }
    /// <summary>
    /// Returns the translated EquipTip text, or null rather than an empty string when the ID has no
    /// row.
    /// </summary>
    public static string GetAirTip(int Id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(Id);
        if (exlRow != null)
        {
            return ExlDataMgr.GetTranslation(exlRow.GetRowField(EquipTip).ToString());
        }
        return null;
    }
    /// <summary>
    /// Res, ChipRes and OneOfRes are each returned as raw cell text and fall back to an empty
    /// string.
    /// </summary>
    public static string GetRes(int id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
        if (exlRow != null)
        {
            return exlRow.GetRowField(Res).ToString();
        }
        return string.Empty;
    }
    public static string GetChipRes(int id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
        if (exlRow != null)
        {
            return exlRow.GetRowField(ChipRes).ToString();
        }
        return string.Empty;
    }
    public static string GetOneOfRes(int id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
        if (exlRow != null)
        {
            return exlRow.GetRowField(OneOfRes).ToString();
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns the WorldMarchAnimation cell, with null instead of an empty string for an unknown
    /// ID.
    /// </summary>
    public static string GetBattleRes(int id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
        if (exlRow != null)
        {
            return exlRow.GetRowField(WorldMarchAnimation).ToString();
        }
        return null;
    }
    /// <summary>
    /// Returns the translated PlaneName for one plane row, or null for an unknown ID, whereas the
    /// type-based variant below returns an empty string.
    /// </summary>
    public static string GetPlaneName(int id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
        if (exlRow != null)
        {
            return ExlDataMgr.GetTranslation(exlRow.GetRowField(PlaneName).ToString());
        }
        return null;
    }
    /// <summary>
    /// Names a plane type by the row of quality 1 for that type. If the type has no quality-1 row,
    /// the result is empty even when rows of other qualities exist.
    /// </summary>
    public static string GetPlaneNameByTypeId(int typeId)
    {
        ExlRow exlRow = GetPlaneRowByTypeIdAndQuality(typeId, 1);
        if (exlRow != null)
        {
            return ExlDataMgr.GetTranslation(exlRow.GetRowField(PlaneName).ToString());
        }
        return string.Empty;
    }
    /// <summary>
    /// The value grows linearly with level: AttackNum_1 is read as an int base and AttackNum_2 as a
    /// float growth per level, and the sum is truncated toward zero. Example: base 100, growth 2.5
    /// and level 4 give 100 + 10 = 110; with growth 2.3 the sum is 109.2, returned as 109.
    /// </summary>
    public static int GetAirPlaneAttack(int id, int level)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
        if (exlRow != null)
        {
            return (int)((int)exlRow.GetRowField(AttackNum_1) + (float)exlRow.GetRowField(AttackNum_2) * level);
        }
        return 0;
    }
    /// <summary>
    /// Returns the PlaneStart cell, or 0 for an unknown ID.
    /// </summary>
    public static int GetPlaneStartCount(int id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
        if (exlRow != null)
        {
            return (int)exlRow.GetRowField(PlaneStart);
        }
        return 0;
    }
    /// <summary>
    /// Uses the same formula as GetAirPlaneAttack over PlaneNum_1 and PlaneNum_2: base plus float
    /// growth times level, truncated. Example: 20 + 1.5 * 3 = 24.5 gives 24.
    /// </summary>
    public static int GetAirPlaneNum(int id, int level)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
        if (exlRow != null)
        {
            return (int)((int)exlRow.GetRowField(PlaneNum_1) + (float)exlRow.GetRowField(PlaneNum_2) * level);
        }
        return 0;
    }
    /// <summary>
    /// Returns the level cap from Level_Max; an unknown ID falls back to 70 rather than 0.
    /// </summary>
    public static int GetLevelMax(int id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
        if (exlRow != null)
        {
            return (int)exlRow.GetRowField(Level_Max);
        }
        return 70;
    }
    /// <summary>
    /// The value is quadratic in level, PowerNum_1 + PowerNum_2 * lv * lv, computed entirely in int
    /// arithmetic. Example: 50 + 3 * 10 * 10 = 350.
    /// </summary>
    public static int GetPowerByIDandLv(int id, int lv)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
        if (exlRow != null)
        {
            int power1 = (int)exlRow.GetRowField(PowerNum_1);
            int power2 = (int)exlRow.GetRowField(PowerNum_2);
            return power1 + power2 * lv * lv;
        }
        return 0;
    }
    /// <summary>
    /// Returns the PlaneQuality cell; an unknown ID falls back to quality 1, the same quality
    /// GetPlaneNameByTypeId asks for.
    /// </summary>
    public static int GetPlaneQuality(int id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
        if (exlRow != null)
        {
            return (int)exlRow.GetRowField(PlaneQuality);
        }
        return 1;
    }
    /// <summary>
    /// Scans rows linearly and returns the first row whose PlaneTypeID and PlaneQuality both match,
    /// or null. Rows that GetRowByIndex returns as null are skipped.
    /// </summary>
    public static ExlRow GetPlaneRowByTypeIdAndQuality(int planetypeid, int quality)
    {
        ExlRow exlRow = null;
        for (int i = 0; i < ExlDataMgr.AirPlane.GetRowCount(); i++)
        {
            exlRow = ExlDataMgr.AirPlane.GetRowByIndex(i);
            if (exlRow != null
                && (int)exlRow.GetRowField(PlaneTypeID) == planetypeid
                && (int)exlRow.GetRowField(PlaneQuality) == quality)
            {
                return exlRow;
            }
        }
        return null;
    }
    /// <summary>
    /// Splits the ShopShow cell on commas without trimming, so entries keep any spaces. An empty
    /// cell yields one empty string, and an unknown ID yields null. GetShopShowPos, GetDesShow and
    /// GetDesShowPos follow the same pattern on their own columns.
    /// </summary>
    public static string[] GetShopShow(int id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
        if (exlRow != null)
        {
            return exlRow.GetRowField(ShopShow).ToString().Split(new char[] { ',' });
        }
        return null;
    }

    public static string[] GetShopShowPos(int id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
        if (exlRow != null)
        {
            return exlRow.GetRowField(ShopShowPos).ToString().Split(new char[] { ',' });
        }
        return null;
    }

    public static string[] GetDesShow(int id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
        if (exlRow != null)
        {
            return exlRow.GetRowField(DesShow).ToString().Split(new char[] { ',' });
        }
        return null;
    }

    public static string[] GetDesShowPos(int id)
    {
        ExlRow exlRow = ExlDataMgr.AirPlane.GetRowById(id);
        if (exlRow != null)
        {
            return exlRow.GetRowField(DesShowPos).ToString().Split(new char[] { ',' });
        }
        return null;
    }
}
