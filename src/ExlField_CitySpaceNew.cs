/*
 * Holds column handles for the CitySpaceNew table and lookups between its ID, BuildingId and text
 * cells. The static constructor resolves the handles once before any member is used, leaving them
 * 0 if ExlDataMgr.CitySpaceNew is null. GetCanUnlockPosByID, GetIDBybuildID and
 * GetLineByBuildingType scan rows in index order and stop at the first match. GetPosByID,
 * GetClickEffectId and GetV3ForCanUnlockEffect instead fetch a single row with GetRowById.
 */
using System.Globalization;
using System;
using UnityEngine;
public class ExlField_CitySpaceNew
{
    static ExlField_CitySpaceNew()
	{
        ExlData data = ExlDataMgr.CitySpaceNew;
		if (data != null)
		{
			data.GetFieldByName("ID",out ID);
            data.GetFieldByName("SpaceType", out SpaceType);
            data.GetFieldByName("BuildingId", out BuildingId);
            data.GetFieldByName("CoordinateX", out CoordinateX);
            data.GetFieldByName("CoordinateY", out CoordinateY);
            data.GetFieldByName("CoordinateZ", out CoordinateZ);
            data.GetFieldByName("FindBuildingPos", out FindBuildingPos);
            data.GetFieldByName("BuildingTextPos", out BuildingTextPos);
            data.GetFieldByName("BuildingTextScale", out BuildingTextScale);
            data.GetFieldByName("BuildingTimePos", out BuildingTimePos);
            data.GetFieldByName("BoxColliderSize", out BoxColliderSize);
            data.GetFieldByName("BoxColliderCenter", out BoxColliderCenter);
            data.GetFieldByName("NeedBuildingId", out NeedBuildingId);
            // The header NeedBuildinglv (lowercase l) fills NeedBuildingLv, and ClickEffect below
            // fills ClickEffectId; these strings have to match the table headers.
            data.GetFieldByName("NeedBuildinglv", out NeedBuildingLv);
            data.GetFieldByName("NeedQuest", out NeedQuest);
            data.GetFieldByName("Depth", out Depth);
            data.GetFieldByName("AnimIds", out AnimIds);
            data.GetFieldByName("ClickEffect", out ClickEffectId);
            data.GetFieldByName("PosDeviation", out PosDeviation);
            data.GetFieldByName("CanUnlockPos", out CanUnlockPos);
		}
	}

    public static string GetCanUnlockPosByID(int ID)
    {
        // Compares the ID cell of each row instead of calling GetRowById, and skips null rows; no
        // match or an empty table gives string.Empty.
        for (int i = 0; i < ExlDataMgr.CitySpaceNew.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.CitySpaceNew.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(ExlField_CitySpaceNew.ID) == ID)
            {
                return row.GetRowField(ExlField_CitySpaceNew.CanUnlockPos).ToString();
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Reverse lookup from a BuildingId value to the row's ID, with the first match winning. For
    /// example, a row with ID 12 and BuildingId 3 makes GetIDBybuildID(3) return 12; if no row has
    /// the value, it returns -1.
    /// </summary>
    public static int GetIDBybuildID(int buildid)
    {
        for (int i = 0; i < ExlDataMgr.CitySpaceNew.GetRowCount();i++)
        {
            ExlRow row = ExlDataMgr.CitySpaceNew.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(BuildingId) == buildid)
            {
                return (int)row.GetRowField(ID);
            }
        }
        return -1;
    }

    public static string GetPosByID(int ID)
    {
        ExlRow row = ExlDataMgr.CitySpaceNew.GetRowById(ID);
        // A missing row gives null here, unlike the string.Empty returned by GetCanUnlockPosByID.
        if (row == null) return null;
        return row.GetRowField(FindBuildingPos).ToString();
    }
    /// <summary>
    /// Returns the first row with a matching BuildingId, skipping -1. With no match, or for an empty
    /// table, it returns null.
    /// </summary>
    public static ExlRow GetLineByBuildingType(int type)
    {
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.CitySpaceNew.GetRowCount(); i++)
        {
            row = ExlDataMgr.CitySpaceNew.GetRowByIndex(i);
            if ((int)row.GetRowField(ExlField_CitySpaceNew.BuildingId) != -1 && (int)row.GetRowField(ExlField_CitySpaceNew.BuildingId) == type)
            {
                return row;
            }
        }
        return null;
    }

    public static int GetClickEffectId(int buildId)
    {
        ExlRow row = ExlDataMgr.CitySpaceNew.GetRowById(buildId);
        if (row != null)
        {
            // The ClickEffect cell is parsed as text with int.Parse, which throws if it is not an
            // integer; an unknown row ID gives 0.
            return int.Parse(row.GetRowField(ClickEffectId).ToString());
        }
        return 0;
    }
    public static Vector3 GetV3ForCanUnlockEffect(int buildId)
    {
        ExlRow row = ExlDataMgr.CitySpaceNew.GetRowById(buildId);
        if (row != null)
        {
            // Uses the same "x,y" format as CitySpace: two comma parts become x and y with z set
            // to 0. They are parsed with the invariant culture, so a dot is the decimal mark. Any
            // other part count, or an unknown row ID, gives Vector3.zero.
            string str_V3 = row.GetRowField(PosDeviation).ToString();
            string[] strArr = str_V3.Split(new char[] { ',' });
            if (strArr.Length == 2)
            {
                return new Vector3(float.Parse(strArr[0], CultureInfo.InvariantCulture), float.Parse(strArr[1], CultureInfo.InvariantCulture), 0);
            }
        }
        return Vector3.zero;
    }


	public static readonly int ID;
    public static readonly int SpaceType;
    public static readonly int BuildingId;
    public static readonly int CoordinateX;
    public static readonly int CoordinateY;
    public static readonly int CoordinateZ;
    public static readonly int FindBuildingPos;
    public static readonly int BuildingTextPos;
    public static readonly int BuildingTextScale;
    public static readonly int BuildingTimePos;
    public static readonly int BoxColliderSize;
    public static readonly int BoxColliderCenter;
    public static readonly int NeedBuildingId;
    public static readonly int NeedBuildingLv;
    public static readonly int NeedQuest;
    public static readonly int Depth;
    public static readonly int AnimIds;
    public static readonly int ClickEffectId;
    public static readonly int PosDeviation;
    public static readonly int CanUnlockPos;
}  
