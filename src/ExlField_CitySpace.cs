/*
 * Exposes column handles for the CitySpace table plus three lookups on it. The static constructor
 * resolves every handle once, before first use, and leaves them 0 when ExlDataMgr.CitySpace is
 * null. GetLineByBuildingType scans rows in index order. GetClickEffectId and
 * GetV3ForCanUnlockEffect instead fetch one row by passing their buildId argument to GetRowById as
 * the row ID.
 */
using System.Globalization;
using System;

using UnityEngine;
public class ExlField_CitySpace
{
	static ExlField_CitySpace()
	{
        ExlData data = ExlDataMgr.CitySpace;
		if (data != null)
		{
			data.GetFieldByName("ID",out ID);
            data.GetFieldByName("SpaceType", out SpaceType);
            data.GetFieldByName("BuildingId", out BuildingId);
            data.GetFieldByName("CoordinateX", out CoordinateX);
            data.GetFieldByName("CoordinateY", out CoordinateY);
            data.GetFieldByName("BuildingTextPos", out BuildingTextPos);
            data.GetFieldByName("BuildingTimePos", out BuildingTimePos);
            data.GetFieldByName("NeedBuildingId", out NeedBuildingId);
            // The header string is spelled NeedBuildinglv with a lowercase l; it has to match the
            // table header, not the field name.
            data.GetFieldByName("NeedBuildinglv", out NeedBuildingLv);
            data.GetFieldByName("NeedQuest", out NeedQuest);
            data.GetFieldByName("Depth", out Depth);
            data.GetFieldByName("AnimIds", out AnimIds);
            // The ClickEffect header is stored in the field ClickEffectId.
            data.GetFieldByName("ClickEffect", out ClickEffectId);
            data.GetFieldByName("PosDeviation", out PosDeviation);
		}
	}
          
    public static ExlRow GetLineByBuildingType(int type)
    {
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.CitySpace.GetRowCount(); i++)
        {
            row = ExlDataMgr.CitySpace.GetRowByIndex(i);
            // Rows whose BuildingId is -1 never match, so passing -1 returns null instead of such
            // a row; if several rows share a BuildingId, the first by index wins.
            if ((int)row.GetRowField(ExlField_CitySpace.BuildingId) != -1 && (int)row.GetRowField(ExlField_CitySpace.BuildingId) == type)
            {
                return row;
            }
        }
        // When nothing matches, this returns null.
        return null;
    }

    //建筑物可以解锁粒子变换未知
    public static int GetClickEffectId(int buildId)
    {
        ExlRow row = ExlDataMgr.CitySpace.GetRowById(buildId);
        if (row != null)
        {
            // The cell is turned into text and parsed with int.Parse, which throws if it is not an
            // integer; a missing row gives 0.
            return int.Parse(row.GetRowField(ClickEffectId).ToString());
        }
        return 0;
    }

    public static Vector3 GetV3ForCanUnlockEffect(int buildId)
    {
        ExlRow row = ExlDataMgr.CitySpace.GetRowById(buildId);
        if (row != null)
        {
            // PosDeviation must be exactly "x,y". For example "1.5,-2" gives (1.5,-2,0). Any other
            // part count gives Vector3.zero, and float.Parse uses the invariant culture.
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
    public static readonly int BuildingTextPos;
    public static readonly int BuildingTimePos;
    public static readonly int NeedBuildingId;
    public static readonly int NeedBuildingLv;
    public static readonly int NeedQuest;
    public static readonly int Depth;
    public static readonly int AnimIds;
    public static readonly int ClickEffectId;
    public static readonly int PosDeviation;
}  
