/*
 * Resolves the column positions of the material table in ExlDataMgr.Material once, then offers
 * lookups by id that read the name, the Describe column and the Res column from the matching row.
 * Positions are resolved in the static constructor, which runs before the first access to any
 * static member. The Material table must therefore be loaded by then; if it is null, all positions
 * remain 0 permanently.
 */
#region StatementsUsing
using UnityEngine;
#endregion

#region DefineClass
//Excel数据字段枚举代表名称
public class ExlField_EquipMaterial : MonoBehaviour
{
        public static readonly int ID; 
        public static readonly int MaterialID; 
        public static readonly int MaterialLevel; 
        public static readonly int Name; 
        public static readonly int Describe; 
        public static readonly int GetItem_1; 
        public static readonly int DecomposeGet_1; 
        public static readonly int GetItem_2; 
        public static readonly int DecomposeGet_2; 
        public static readonly int GetItem_3; 
        public static readonly int DecomposeGet_3; 
        public static readonly int GetItem_4; 
        public static readonly int DecomposeGet_4; 
        public static readonly int GetItem_5; 
        public static readonly int DecomposeGet_5; 
        public static readonly int Res; 

    //构造函数,用于读取csv表中的字段排序，并分配给对应的 成员变量
    static ExlField_EquipMaterial()
    {
        ExlData ty = ExlDataMgr.Material;
        if (ty != null)
        {
            ty.GetFieldByName("ID", out ID);
            ty.GetFieldByName("MaterialID", out MaterialID);
            ty.GetFieldByName("MaterialLevel",out MaterialLevel);
            ty.GetFieldByName("Name",out Name);
            ty.GetFieldByName("Describe",out Describe);
            ty.GetFieldByName("GetItem_1",out GetItem_1);
            ty.GetFieldByName("DecomposeGet_1",out DecomposeGet_1);
            ty.GetFieldByName("GetItem_2",out GetItem_2);
            ty.GetFieldByName("DecomposeGet_2",out DecomposeGet_2);
            ty.GetFieldByName("GetItem_3",out GetItem_3);
            ty.GetFieldByName("DecomposeGet_3",out DecomposeGet_3);
            ty.GetFieldByName("GetItem_4",out GetItem_4);
            ty.GetFieldByName("DecomposeGet_4",out DecomposeGet_4);
            ty.GetFieldByName("GetItem_5",out GetItem_5);
            ty.GetFieldByName("DecomposeGet_5",out DecomposeGet_5);
            ty.GetFieldByName("Res",out Res);
        }
    }

    //接口调用
    public static int GetEquipType(int equipId)
    {
        // Returns the Describe column cast to int, or 0 when the id has no row.
        ExlRow row = ExlDataMgr.Material.GetRowById(equipId);
        if (row != null)
        {
            return (int)row.GetRowField(Describe);
        }
        return 0;
    }
    
    public static string GetEquipName(int equipId)
    {
        ExlRow row = ExlDataMgr.Material.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(Name).ToString();
        }
        // A miss returns the text "null" rather than a null reference, the same as the other
        // tables' name lookups.
        return "null";
    }

    public static string GetRes(int equipId)
    {
        ExlRow row = ExlDataMgr.Material.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(Res).ToString();
        }
        // Res follows the same miss rule: the result is a string that reads "null", so an
        // empty-string check will not catch it.
        return "null";
    }
}
#endregion
