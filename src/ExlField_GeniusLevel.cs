/// <summary>
/// Reads per-level settings from ExlDataMgr.GeniusLevel: GetCostTime returns the CostTime of a
/// level row by ID, and GetQuality turns a talent value into a quality tier by comparing it against
/// that level's five QuaMAX thresholds in order. Column positions are resolved once in the static
/// constructor.
/// </summary>
public class ExlField_GeniusLevel
{
	public static readonly int ID;

	public static readonly int CostTime;

	/// <summary>
	/// Qua_n is the tier granted once talent reaches QuaMAX_n; the five pairs are checked from 1 to
	/// 5.
	/// </summary>
	public static readonly int Qua_1;

	public static readonly int QuaMAX_1;

	public static readonly int Qua_2;

	public static readonly int QuaMAX_2;

	public static readonly int Qua_3;

	public static readonly int QuaMAX_3;

	public static readonly int Qua_4;

	public static readonly int QuaMAX_4;

	public static readonly int Qua_5;

	public static readonly int QuaMAX_5;

	public static readonly int ConvertItemId;

	public static readonly int ConvertItemNum;

	static ExlField_GeniusLevel()
	{
		ExlData geniusLevel = ExlDataMgr.GeniusLevel;
		if (geniusLevel != null)
		{
			geniusLevel.GetFieldByName("ID", out ExlField_GeniusLevel.ID);
			geniusLevel.GetFieldByName("CostTime", out ExlField_GeniusLevel.CostTime);
			geniusLevel.GetFieldByName("Qua_1", out ExlField_GeniusLevel.Qua_1);
			geniusLevel.GetFieldByName("QuaMAX_1", out ExlField_GeniusLevel.QuaMAX_1);
			geniusLevel.GetFieldByName("Qua_2", out ExlField_GeniusLevel.Qua_2);
			geniusLevel.GetFieldByName("QuaMAX_2", out ExlField_GeniusLevel.QuaMAX_2);
			geniusLevel.GetFieldByName("Qua_3", out ExlField_GeniusLevel.Qua_3);
			geniusLevel.GetFieldByName("QuaMAX_3", out ExlField_GeniusLevel.QuaMAX_3);
			geniusLevel.GetFieldByName("Qua_4", out ExlField_GeniusLevel.Qua_4);
			geniusLevel.GetFieldByName("QuaMAX_4", out ExlField_GeniusLevel.QuaMAX_4);
			geniusLevel.GetFieldByName("Qua_5", out ExlField_GeniusLevel.Qua_5);
			geniusLevel.GetFieldByName("QuaMAX_5", out ExlField_GeniusLevel.QuaMAX_5);
			geniusLevel.GetFieldByName("ConvertItemId", out ExlField_GeniusLevel.ConvertItemId);
			geniusLevel.GetFieldByName("ConvertItemNum", out ExlField_GeniusLevel.ConvertItemNum);
		}
	}

	public static int GetCostTime(int id)
	{
		ExlRow rowById = ExlDataMgr.GeniusLevel.GetRowById(id);
		if (rowById != null)
		{
			// An unknown ID yields 0, the same as a stored cost of 0.
			return (int)rowById.GetRowField(ExlField_GeniusLevel.CostTime);
		}
		return 0;
	}

	public static int GetQuality(int level, double talent)
	{
		// Level 1 yields tier 0 without reading the table.
		if (level == 1)
		{
			return 0;
		}
		// Tier 1 is the result when no row has an ID equal to level, or when talent is below
		// QuaMAX_1.
		int quality = 1;
		for (int i = 0; i < ExlDataMgr.GeniusLevel.GetRowCount(); i++)
		{
			ExlRow rowByIndex = ExlDataMgr.GeniusLevel.GetRowByIndex(i);
			if (rowByIndex != null && (int)rowByIndex.GetRowField(ExlField_GeniusLevel.ID) == level)
			{
				// Each threshold reached replaces the tier and the first one missed returns what
				// was reached so far: with thresholds 10, 20, 30, 40, 50 and talent 25, steps 1
				// and 2 pass and step 3 fails, so Qua_2 is returned, while talent 50 or more
				// passes all five and keeps Qua_5.
				if (talent >= (int)rowByIndex.GetRowField(ExlField_GeniusLevel.QuaMAX_1))
				{
					quality = (int)rowByIndex.GetRowField(ExlField_GeniusLevel.Qua_1);
				}
				else
				{
					return quality;
				}
				if (talent >= (int)rowByIndex.GetRowField(ExlField_GeniusLevel.QuaMAX_2))
				{
					quality = (int)rowByIndex.GetRowField(ExlField_GeniusLevel.Qua_2);
				}
				else
				{
					return quality;
				}
				if (talent >= (int)rowByIndex.GetRowField(ExlField_GeniusLevel.QuaMAX_3))
				{
					quality = (int)rowByIndex.GetRowField(ExlField_GeniusLevel.Qua_3);
				}
				else
				{
					return quality;
				}
				if (talent >= (int)rowByIndex.GetRowField(ExlField_GeniusLevel.QuaMAX_4))
				{
					quality = (int)rowByIndex.GetRowField(ExlField_GeniusLevel.Qua_4);
				}
				else
				{
					return quality;
				}
				if (talent >= (int)rowByIndex.GetRowField(ExlField_GeniusLevel.QuaMAX_5))
				{
					quality = (int)rowByIndex.GetRowField(ExlField_GeniusLevel.Qua_5);
				}
				else
				{
					return quality;
				}
			}
		}
		return quality;
	}
}
