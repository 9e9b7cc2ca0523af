/*
 * Resolves the column positions of ExlDataMgr.EquipmentMake once, then answers type and name
 * lookups by id. The columns cover type, name, quality, four material id and count pairs, silver
 * cost and time. As in the other table classes, the static constructor runs on first use of any
 * static member, so the table must be loaded first; a null table leaves every readonly position at
 * 0.
 */
#region StatementsUsing
using UnityEngine;
#endregion

#region DefineClass
//Excel数据字段枚举代表名称
public class ExlField_EquipMentMaking : MonoBehaviour
{
    public static readonly int EquipID; 
    public static readonly int EquipType; 
    public static readonly int EquipTypeName; 
    public static readonly int EquipName; 
    public static readonly int Quality; 
    public static readonly int MaterialID_1; 
    public static readonly int MaterialsNUM_1; 
    public static readonly int MaterialID_2; 
    public static readonly int MaterialsNUM_2; 
    public static readonly int MaterialID_3; 
    public static readonly int MaterialsNUM_3; 
    public static readonly int MaterialID_4; 
    public static readonly int MaterialsNUM_4; 
    public static readonly int NeedSilver; 
    public static readonly int OriginalTime; 
    
    //构造函数,用于读取csv表中的字段排序，并分配给对应的 成员变量
    static ExlField_EquipMentMaking()
    {
        ExlData ty = ExlDataMgr.EquipmentMake;
        // When the table is missing, none of the GetFieldByName calls run, so every position keeps
        // its default of 0.
        if (ty != null) 
        {
            ty.GetFieldByName("EquipID",out EquipID);
            ty.GetFieldByName("EquipType",out EquipType);
            ty.GetFieldByName("EquipTypeName",out EquipTypeName);
            ty.GetFieldByName("EquipName",out EquipName);
            ty.GetFieldByName("Quality",out Quality);
            ty.GetFieldByName("MaterialID_1",out MaterialID_1);
            ty.GetFieldByName("MaterialsNUM_1",out MaterialsNUM_1);
            ty.GetFieldByName("MaterialID_2",out MaterialID_2);
            ty.GetFieldByName("MaterialsNUM_2",out MaterialsNUM_2);
            ty.GetFieldByName("MaterialID_3",out MaterialID_3);
            ty.GetFieldByName("MaterialsNUM_3",out MaterialsNUM_3);
            ty.GetFieldByName("MaterialID_4",out MaterialID_4);
            ty.GetFieldByName("MaterialsNUM_4",out MaterialsNUM_4);
            ty.GetFieldByName("NeedSilver",out NeedSilver);
            ty.GetFieldByName("OriginalTime",out OriginalTime);
            ty.GetFieldByName("MaterialsNUM_1",out MaterialsNUM_1);
            ty.GetFieldByName("EquipTypeName",out EquipTypeName);
            ty.GetFieldByName("EquipName",out EquipName);
            ty.GetFieldByName("Quality",out Quality);
        }
    }

    //接口调用
    public static int GetEquipType(int equipId)
    {
        // Looks the id up in ExlDataMgr.Equipment and reads the cell at the EquipType position
        // resolved from the making table. Returns 0 when that table has no row for the id.
        ExlRow row = ExlDataMgr.Equipment.GetRowById(equipId);
        if (row != null)
        {
            return (int)row.GetRowField(EquipType);
        }
        return 0;
    }

    public static string GetEquipName(int equipId)
    {
        ExlRow row = ExlDataMgr.Equipment.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(EquipName).ToString();
        }
        // The miss value is the string "null", not a null reference.
        return "null";
    }
}

#endregion
