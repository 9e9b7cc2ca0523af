/*
 * Resolves handles for the ID, SpaceType and CanBuildingID columns of the CitySpaceType table
 * once, in the static constructor; all stay 0 if the table is null.
 */
using UnityEngine;
public class ExlField_CitySpaceType
{
	static ExlField_CitySpaceType()
	{
        ExlData data = ExlDataMgr.CitySpaceType;
		if (data != null)
		{
			data.GetFieldByName("ID",out ID);
			data.GetFieldByName("SpaceType",out SpaceType);
            data.GetFieldByName("CanBuildingID", out CanBuildingID);
		}
	}

    public static readonly int ID;
    public static readonly int SpaceType;
    public static readonly int CanBuildingID;
}  
