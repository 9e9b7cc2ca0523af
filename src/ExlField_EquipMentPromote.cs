/*
 * Resolves the column positions of ExlDataMgr.EquipmentPromote once, then exposes type and name
 * lookups on the same table by row id. The columns cover the needed and resulting quality, four
 * material pairs, silver cost and time. Resolution happens in the static constructor, which runs
 * before first use of any static member, so the promote table must already be loaded; if it is
 * null, the readonly positions stay 0 for good.
 */
#region StatementsUsing
using UnityEngine;
#endregion

#region DefineClass
//Excel数据字段枚举代表名称
public class ExlField_EquipMentPromote : MonoBehaviour
{
    public static readonly int ID; 
    public static readonly int EquipID; 
    public static readonly int NeedQuality; 
    public static readonly int EquipType; 
    public static readonly int EquipTypeName; 
    public static readonly int EquipName; 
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
    public static readonly int PromoteQuality; 
    
    //构造函数,用于读取csv表中的字段排序，并分配给对应的 成员变量
    static ExlField_EquipMentPromote()
    {
        ExlData ty = ExlDataMgr.EquipmentPromote;
        if (ty != null)
        {
            // Each call looks up the given header name and writes its position into the field
            // passed as out.
            ty.GetFieldByName("ID",out ID);
            ty.GetFieldByName("EquipID",out EquipID);
            ty.GetFieldByName("NeedQuality",out NeedQuality);
            ty.GetFieldByName("EquipType",out EquipType);
            ty.GetFieldByName("EquipTypeName",out EquipTypeName);
            ty.GetFieldByName("EquipName",out EquipName);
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
            ty.GetFieldByName("PromoteQuality",out PromoteQuality);
        }
    }

    //接口调用
    public static int GetEquipType(int equipId)
    {
        // The argument is matched as a row id of the promote table, and 0 comes back when no row
        // matches.
        ExlRow row = ExlDataMgr.EquipmentPromote.GetRowById(equipId);
        if (row != null)
        {
            return (int)row.GetRowField(EquipType);
        }
        return 0;
    }

    public static string GetEquipName(int equipId)
    {
        // Returns the EquipName cell as text, or the string "null" when the id has no row.
        ExlRow row = ExlDataMgr.EquipmentPromote.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(EquipName).ToString();
        }
        return "null";
    }
}
#endregion
