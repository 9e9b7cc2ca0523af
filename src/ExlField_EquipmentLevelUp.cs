/*
 * Reads the equipment level-up table in ExlDataMgr.EquipmentLevelUp, where each row offers up to
 * three upgrade targets. Each slot has a next id, material, material count, resource id and needed
 * amount. The static constructor resolves the column positions once; the row lookups then return
 * the per-slot values as three-item lists in slot order, or null when the id has no row.
 * IfCanUpdateLv and GetNextLevelInfoById build on the next ids and treat any value of 0 or below
 * as an empty slot. GetNextLevelInfoById turns the remaining ids into rows of
 * ExlDataMgr.CVEquipment.
 */
#region StatementsUsing
using System.Collections.Generic;
using UnityEngine;
#endregion

#region DefineClass
//Excel数据字段枚举代表名称
public class ExlField_EquipmentLevelUp
{
    public static readonly int EquipmentID; 
    public static readonly int NextID; 
    public static readonly int Need_Material; 
    public static readonly int Material_Num; 
    public static readonly int ResourceId; 
    public static readonly int NeedNum; 
    public static readonly int NextID2; 
    public static readonly int Need_Material2; 
    public static readonly int Material_Num2; 
    public static readonly int ResourceId2; 
    public static readonly int NeedNum2; 
    public static readonly int NextID3; 
    public static readonly int Need_Material3; 
    public static readonly int Material_Num3; 
    public static readonly int ResourceId3; 
    public static readonly int NeedNum3; 

    //构造函数,用于读取csv表中的字段排序，并分配给对应的 成员变量
    static ExlField_EquipmentLevelUp()
    {
        ExlData ty = ExlDataMgr.EquipmentLevelUp;
        if (ty != null)
        {
            ty.GetFieldByName("EquipmentID", out EquipmentID);
            ty.GetFieldByName("NextID", out NextID);
            ty.GetFieldByName("Need_Material", out Need_Material);
            ty.GetFieldByName("Material_Num", out Material_Num);
            ty.GetFieldByName("ResourceId", out ResourceId);
            ty.GetFieldByName("NeedNum", out NeedNum);
            // The headers for slots two and three carry an underscore, as in NextID_2, while the
            // field names drop it.
            ty.GetFieldByName("NextID_2", out NextID2);
            ty.GetFieldByName("Need_Material_2", out Need_Material2);
            ty.GetFieldByName("Material_Num_2", out Material_Num2);
            ty.GetFieldByName("ResourceId_2", out ResourceId2);
            ty.GetFieldByName("NeedNum_2", out NeedNum2);
            ty.GetFieldByName("NextID_3", out NextID3);
            ty.GetFieldByName("Need_Material_3", out Need_Material3);
            ty.GetFieldByName("Material_Num_3", out Material_Num3);
            ty.GetFieldByName("ResourceId_3", out ResourceId3);
            ty.GetFieldByName("NeedNum_3", out NeedNum3);
        }
    }

    //接口调用
    public static List<int> GetNextIDbyid(int itemID)
    {
        ExlRow row = ExlDataMgr.EquipmentLevelUp.GetRowById(itemID);
        if (row != null)
        {
            // The list always has three items, empty slots included, so index 1 is always slot
            // two.
            return new List<int>() { (int)row.GetRowField(NextID), (int) row.GetRowField(NextID2), (int) row.GetRowField(NextID3)};
        }
        return null;
    }

    public static bool IfCanUpdateLv(int itemID)
    {
        List<int> lst = GetNextIDbyid(itemID);
        if (lst != null)
        {
            for (int i = 0; i < lst.Count; i++)
            {
                // An id above 0 in any slot is enough. With next ids 0, 0 and 12, the loop returns
                // true on the third item.
                if (lst[i] > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static List<ExlRow> GetNextLevelInfoById(int itemId)
    {
        ExlRow row=ExlDataMgr.EquipmentLevelUp.GetRowById(itemId);
        if (row!=null)
        {
            List<ExlRow> list=new List<ExlRow>();
            int nextId = (int) row.GetRowField(NextID);
            int nextId2 = (int)row.GetRowField(NextID2);
            int nextId3 = (int)row.GetRowField(NextID3);
            // Only positive ids are added, so list positions no longer match slots. Next ids 0, 7
            // and 9 give two rows: 7 at index 0 and 9 at index 1. Ids are looked up in the
            // CVEquipment table, not the level-up table.
            if (nextId > 0)
            {
              list.Add(ExlDataMgr.CVEquipment.GetRowById(nextId));
            }

            if (nextId2 > 0)
            {
                list.Add(ExlDataMgr.CVEquipment.GetRowById(nextId2));
            }
            if (nextId3 > 0)
            {
                list.Add(ExlDataMgr.CVEquipment.GetRowById(nextId3));
            }
            return list;
        }
        return null;
    }

    public static List<int> GetResourceIDbyid(int itemID)
    {
        ExlRow row = ExlDataMgr.EquipmentLevelUp.GetRowById(itemID);
        if (row != null)
        {
            return new List<int>() { (int) row.GetRowField(ResourceId), (int) row.GetRowField(ResourceId2), (int) row.GetRowField(ResourceId3)};
        }
        return null;
    }

    public static List<int> GetNeedNumIDbyid(int itemID)
    {
        ExlRow row = ExlDataMgr.EquipmentLevelUp.GetRowById(itemID);
        if (row != null)
        {
            return new List<int>() { (int) row.GetRowField(NeedNum), (int) row.GetRowField(NeedNum2), (int) row.GetRowField(NeedNum3)};
        }
        return null;
    }

    public static List<string> GetNeedMaterialById(int itemID)
    {
        ExlRow row = ExlDataMgr.EquipmentLevelUp.GetRowById(itemID);
        if (row != null)
        {
            // Material and count cells come back as text via ToString, unlike the int lists of
            // resource ids and amounts.
            return new List<string>() { row.GetRowField(Need_Material).ToString(), row.GetRowField(Need_Material2).ToString(), row.GetRowField(Need_Material3).ToString() };
        }
        return null;
    }

    public static List<string> GetMaterialNumById(int itemID)
    {
        ExlRow row = ExlDataMgr.EquipmentLevelUp.GetRowById(itemID);
        if (row != null)
        {
            return new List<string>() { row.GetRowField(Material_Num).ToString(), row.GetRowField(Material_Num2).ToString(), row.GetRowField(Material_Num3).ToString() };
        }
        return null;
    }
}

#endregion
