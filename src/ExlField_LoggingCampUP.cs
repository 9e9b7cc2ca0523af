/*
 * Resolves the LoggingCampUP column handles and reads a row's hourly income by id.
 */
using UnityEngine;

public class ExlField_LoggingCampUP
{
	public static readonly int ID;
	public static readonly int HourlyIncome;
    public static readonly int WoodCapacity;
	static ExlField_LoggingCampUP()
	{
		ExlData xmlData = ExlDataMgr.LoggingCampUP;
		
		if(xmlData != null)
		{
			xmlData.GetFieldByName("ID", out ID);
			xmlData.GetFieldByName("HourlyIncome", out HourlyIncome);
            // WoodCapacity holds the handle of the column named Capacity.
            xmlData.GetFieldByName("Capacity", out WoodCapacity);
		}
	}

    /// <summary>
    /// Returns 0 when the id has no row.
    /// </summary>
    public static int GetWoodHourlyIncome(int id)
    {
        ExlRow row = ExlDataMgr.LoggingCampUP.GetRowById(id);
        if (row != null)
        {
            return (int)row.GetRowField(HourlyIncome);
        }
        return 0;
    }
}
