/*
 * Resolves the material table's column indices once and offers per-id getters for the translated
 * name, the resource, the experience and the resolve argument. Each getter fetches the row by id
 * from ExlDataMgr.Material on every call. On a miss, the name getter returns "null", the resource
 * getter returns a null reference, and the numeric getters return 0.
 */
using UnityEngine;

public class ExlField_Material : MonoBehaviour
{
	public static readonly int ID = 0;
	public static readonly int CombineID = 0;
	public static readonly int MaterialType = 0;
	public static readonly int MaterialTypeName = 0;
	public static readonly int MaterialID = 0;
	public static readonly int MaterialLevel = 0;
	public static readonly int Name = 0;
	public static readonly int Describe = 0;
	public static readonly int GetWay = 0;
	public static readonly int GuidePirate = 0;
	public static readonly int GetWay_1 = 0;
	public static readonly int GetWay_2 = 0;
	public static readonly int GetWay_3 = 0;
	public static readonly int GetWay_4 = 0;
	public static readonly int Res = 0;
    public static readonly int Exp = 0;
    public static readonly int ResolveArg = 0;
	/// <summary>
	/// Runs once before first static use; with no Material table loaded, it leaves every index at 0
	/// permanently.
	/// </summary>
	static ExlField_Material()
	{
		ExlData exl = ExlDataMgr.Material;
		if (exl == null) return;
		exl.GetFieldByName("ID", out ID);
		exl.GetFieldByName("CombineID", out CombineID);
		exl.GetFieldByName("MaterialType", out MaterialType);
		exl.GetFieldByName("MaterialTypeName", out MaterialTypeName);
		exl.GetFieldByName("MaterialID", out MaterialID);
		exl.GetFieldByName("MaterialLevel", out MaterialLevel);
		exl.GetFieldByName("Name", out Name);
		exl.GetFieldByName("Describe", out Describe);
		exl.GetFieldByName("GetWay", out GetWay);
		exl.GetFieldByName("GuidePirate", out GuidePirate);
		exl.GetFieldByName("GetWay_1", out GetWay_1);
		exl.GetFieldByName("GetWay_2", out GetWay_2);
		exl.GetFieldByName("GetWay_3", out GetWay_3);
		exl.GetFieldByName("GetWay_4", out GetWay_4);
		exl.GetFieldByName("Res", out Res);
        exl.GetFieldByName("Exp", out Exp);
        exl.GetFieldByName("ResolveArg", out ResolveArg);
	}

    public static string GetName(int nameID)
    {
        ExlRow row = ExlDataMgr.Material.GetRowById(nameID);
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(Name).ToString());
        }
        return "null";
    }

    public static string GetRes(int id)
    {
        ExlRow row = ExlDataMgr.Material.GetRowById(id);
        if (row != null)
        {
            return row.GetRowField(Res).ToString();
        }
        // Returns a real null here, so callers must null-check rather than compare with the text
        // "null".
        return null;      
    }

    public static int GetExp(int id)
    {
        ExlRow row = ExlDataMgr.Material.GetRowById(id);
        if (row != null)
        {
            return (int)row.GetRowField(Exp);
        }
        return 0;
    }

    public static float GetResolveArg(int id)
    {
        ExlRow row = ExlDataMgr.Material.GetRowById(id);
        if (row != null)
        {
            // The stored integer is in ten-thousandths: a cell of 2500 gives 2500 / 10000f = 0.25,
            // and 10000 gives 1.0. Dividing by a float literal keeps the fraction instead of
            // truncating it to 0.
            return ((int)row.GetRowField(ResolveArg)) / 10000f;
        }
        return 0;
    }
}
