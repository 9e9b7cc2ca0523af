/*
 * Maps the gem table's column names in ExlDataMgr.Gem to column positions once, and the static
 * lookups then read a row's fields by id at those positions. The static constructor runs before
 * any static member is first used, so the Gem table has to be loaded by then. If ExlDataMgr.Gem is
 * null, every position stays 0 for the rest of the run, because the fields are readonly. Each
 * lookup returns 0 or the text "null" when no row has the id.
 */
#region StatementsUsing
using UnityEngine;
#endregion

#region DefineClass
//Excel数据字段枚举代表名称
public class ExlField_EquipGem : MonoBehaviour
{
    public static readonly int ID; 
    public static readonly int GemID; 
    public static readonly int GemLv; 
    public static readonly int Name; 
    public static readonly int Describe; 
    public static readonly int BoostsID_1; 
    public static readonly int BoostsNUM_1; 
    public static readonly int BoostsID_2; 
    public static readonly int BoostsNUM_2; 
    public static readonly int BoostsID_3; 
    public static readonly int BoostsNUM_3; 
    public static readonly int BoostsID_4; 
    public static readonly int BoostsNUM_4; 
    public static readonly int BoostsID_5; 
    public static readonly int BoostsNUM_5; 
    public static readonly int RGB; 
    public static readonly int Res; 
    public static readonly int RemoveItem; 
    /// <summary>
    /// Num must stay above the two arrays. Static initializers run in textual order, so moving it
    /// below them would create both arrays with length 0.
    /// </summary>
    public static readonly int Num = 5;
    public static readonly int[] BoostsID = new int[Num];
    public static readonly int[] BoostsNUM = new int[Num];

    //构造函数,用于读取csv表中的字段排序，并分配给对应的 成员变量
    static ExlField_EquipGem()
    {
        ExlData ty = ExlDataMgr.Gem;
        if (ty != null)
        {
            ty.GetFieldByName("ID", out ID);
            ty.GetFieldByName("GemID", out GemID);
            ty.GetFieldByName("GemLv", out GemLv);
            ty.GetFieldByName("Name", out Name);
            ty.GetFieldByName("Describe", out Describe);
            ty.GetFieldByName("BoostsID_1", out BoostsID_1);
            ty.GetFieldByName("BoostsNUM_1", out BoostsNUM_1);
            ty.GetFieldByName("BoostsID_2", out BoostsID_2);
            ty.GetFieldByName("BoostsNUM_2", out BoostsNUM_2);
            ty.GetFieldByName("BoostsID_3", out BoostsID_3);
            ty.GetFieldByName("BoostsNUM_3", out BoostsNUM_3);
            ty.GetFieldByName("BoostsID_4", out BoostsID_4);
            ty.GetFieldByName("BoostsNUM_4", out BoostsNUM_4);
            ty.GetFieldByName("BoostsID_5", out BoostsID_5);
            ty.GetFieldByName("BoostsNUM_5", out BoostsNUM_5);
            ty.GetFieldByName("RGB", out RGB);
            ty.GetFieldByName("Res", out Res);
            ty.GetFieldByName("RemoveItem", out RemoveItem);
            // Fills the arrays with the same positions as the numbered fields, so callers can loop
            // over the slots. For i = 0 the names are BoostsID_1 and BoostsNUM_1, and for i = 4
            // they are BoostsID_5 and BoostsNUM_5.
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
        ExlRow row = ExlDataMgr.Gem.GetRowById(equipId);
        if (row != null)
        {
            return (int)row.GetRowField(Describe);
        }
        return 0;
    }

    public static string GetEquipName(int equipId)
    {
        ExlRow row = ExlDataMgr.Gem.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(Name).ToString();
        }
        // The miss value is the four-letter string "null", not a null reference, so callers have
        // to compare text.
        return "null";
    }

    public static string GetRes(int equipId)
    {
        ExlRow row = ExlDataMgr.Gem.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(Res).ToString();
        }
        return "null";
    }

    public static string GetRGB(int equipId)
    {
        ExlRow row = ExlDataMgr.Gem.GetRowById(equipId);
        if (row != null)
        {
            return row.GetRowField(RGB).ToString();
        }
        return "null";
    }

}
#endregion
