/*
 * Reads the single-slot quality-up table in ExlDataMgr.EquipmentQualityUp. The static constructor
 * resolves column positions once. The lookups return a row's next id, resource id and needed
 * amount, or the row in ExlDataMgr.CVEquipment that the next id names.
 */
#region StatementsUsing
using UnityEngine;
#endregion

#region DefineClass
//Excel数据字段枚举代表名称
public class ExlField_EquipmentQualityUp
{
    public static readonly int EquipmentID;
    public static readonly int NextID;
    public static readonly int Need_Material;
    public static readonly int Material_Num;
    public static readonly int ResourceId;
    public static readonly int NeedNum;
    
    //构造函数,用于读取csv表中的字段排序，并分配给对应的 成员变量
    static ExlField_EquipmentQualityUp()
    {
        ExlData ty = ExlDataMgr.EquipmentQualityUp;
        if (ty != null)
        {
            ty.GetFieldByName("EquipmentID", out EquipmentID);
            ty.GetFieldByName("NextID", out NextID);
            ty.GetFieldByName("Need_Material", out Need_Material);
            ty.GetFieldByName("Material_Num", out Material_Num);
            ty.GetFieldByName("ResourceId", out ResourceId);
            ty.GetFieldByName("NeedNum", out NeedNum);
        }
    }

    //接口调用
    public static ExlRow GetNextQualityInfoById(int itemId)
    {
        ExlRow row = ExlDataMgr.EquipmentQualityUp.GetRowById(itemId);
        if (row != null)
        {
            // The next id is passed to the CVEquipment lookup as is, with no check that it is
            // above 0.
            int nextId = (int)row.GetRowField(NextID);
            return ExlDataMgr.CVEquipment.GetRowById(nextId);
        }
        return null;
    }

    public static int GetNextIDbyid(int itemID)
    {
        ExlRow row = ExlDataMgr.EquipmentQualityUp.GetRowById(itemID);
        if (row != null)
        {
            return (int)row.GetRowField(NextID);
        }
        // -1 marks a missing row here, so a stored 0 stays distinguishable from a missing row.
        return -1;
    }

    public static int GetResourceIDbyid(int itemID)
    {
        ExlRow row = ExlDataMgr.EquipmentQualityUp.GetRowById(itemID);
        if (row != null)
        {
            return (int)row.GetRowField(ResourceId);
        }
        return -1;
    }

    public static int GetNeedNumIDbyid(int itemID)
    {
        ExlRow row = ExlDataMgr.EquipmentQualityUp.GetRowById(itemID);
        if (row != null)
        {
            return (int)row.GetRowField(NeedNum);
        }
        return -1;
    }
}
#endregion
