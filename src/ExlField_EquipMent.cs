/*
 * Resolves the column positions of ExlDataMgr.Equipment once in the static constructor, then
 * exposes id lookups for type, name, tip text and Res. The table must be loaded before any static
 * member is first touched, because the readonly positions cannot be set again; a null table leaves
 * them all 0.
 */
#region StatementsUsing
using UnityEngine;
#endregion

#region DefineClass
//Excel数据字段枚举代表名称
public class ExlField_EquipMent
{
    public static readonly int EquipID;
    public static readonly int EquipType;
    public static readonly int EquipTypeName;
    public static readonly int EquipName;
    public static readonly int EquipTip;
    public static readonly int Res;
    /// <summary>
    /// Num is declared before the arrays because static initializers run in order; placed after
    /// them, both arrays would get length 0.
    /// </summary>
    public static readonly int Num = 5;
    public static readonly int[] BoostsID = new int[Num];
    public static readonly int[] BoostsNUM = new int[Num];

    //构造函数,用于读取csv表中的字段排序，并分配给对应的 成员变量
    static ExlField_EquipMent()
    {
        ExlData ty = ExlDataMgr.Equipment;
        if (ty != null)
           {
            ty.GetFieldByName("EquipID",out EquipID);
            ty.GetFieldByName("EquipType",out EquipType);
            ty.GetFieldByName("EquipTypeName",out EquipTypeName);
            ty.GetFieldByName("EquipName",out EquipName);
            ty.GetFieldByName("EquipTip",out EquipTip);
            ty.GetFieldByName("Res",out Res);
            // Slot i holds the positions of BoostsID_{i+1} and BoostsNUM_{i+1}, so index 2 maps to
            // the _3 columns.
            for (int i = 0; i < Num; i++)
            {
                ty.GetFieldByName(string.Format("BoostsID_{0}", i + 1), out BoostsID[i]);
                ty.GetFieldByName(string.Format("BoostsNUM_{0}", i + 1), out BoostsNUM[i]);
            }
         }
    }

    //接口调用
    public static int GetEquipType(int equipId)
    {
        ExlRow row = ExlDataMgr.Equipment.GetRowById(equipId);
        if (row != null)
        {
            return (int)row.GetRowField(EquipType);
        }
        // 0 means there is no row for the id; the text lookups below return "null" instead.
        return 0;
    }
    
    public static string GetEquipName(int equipId)
    {
        ExlRow row = ExlDataMgr.Equipment.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(EquipName).ToString();
        }
        return "null";
    }

    public static string GetEquipTip(int equipId)
    {
        ExlRow row = ExlDataMgr.Equipment.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(EquipTip).ToString();
        }
        return "null";
    }

    public static string GetRes(int equipId)
    {
        ExlRow row = ExlDataMgr.Equipment.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(Res).ToString();
        }
        return "null";
    }
}
#endregion
