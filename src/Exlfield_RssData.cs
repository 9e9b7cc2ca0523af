using UnityEngine;

/// <summary>
/// Tips of the world's resource and building points: the WorldBuilding row of a point's type whose
/// level range holds its level gives the tip text.
/// </summary>
public class Exlfield_RssData
{
	/// <summary>
	/// The tip text of a point of this type and level, "" when no row holds them.
	/// </summary>
	public static string GetTips(int type, int level)
	{
		ExlData data = ExlDataMgr.WorldBuilding;
		for (int i = 0; i < data.GetRowCount(); i++)
		{
			ExlRow row = data.GetRowByIndex(i);
			if ((int)row.GetRowField(ExlField_WorldBuilding.WorldBuildingType) == type
				&& (int)row.GetRowField(ExlField_WorldBuilding.WorldBuilding_Min) <= level
				&& level <= (int)row.GetRowField(ExlField_WorldBuilding.WorldBuilding_Max))
			{
				return ExlDataMgr.GetText((int)row.GetRowField(ExlField_WorldBuilding.Tip));
			}
		}
		return string.Empty;
	}
}
