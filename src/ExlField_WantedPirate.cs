/// <summary>
/// 通缉海盗: the wanted pirates of each pirate type with their level; the lowest and highest of a
/// type bound what the wanted list offers.
/// </summary>
public class ExlField_WantedPirate
{
	public static readonly int ID;
	public static readonly int PirateType;
	public static readonly int Level;

	static ExlField_WantedPirate()
	{
		ExlData data = ExlDataMgr.WantedPirate;
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("PirateType", out PirateType);
			data.GetFieldByName("Level", out Level);
		}
	}

	/// <summary>
	/// The lowest level of the type; 0 when the type has no row.
	/// </summary>
	public static int GetPirateMiniLv(int pirateType)
	{
		int min = 0;
		for (int i = 0; i < ExlDataMgr.WantedPirate.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.WantedPirate.GetRowByIndex(i);
			int level = (int)row.GetRowField(Level);
			if ((int)row.GetRowField(PirateType) == pirateType && (min == 0 || level < min))
			{
				min = level;
			}
		}
		return min;
	}

	/// <summary>
	/// The highest level of the type; 0 when the type has no row.
	/// </summary>
	public static int GetPirateMaxLv(int pirateType)
	{
		int max = 0;
		for (int i = 0; i < ExlDataMgr.WantedPirate.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.WantedPirate.GetRowByIndex(i);
			if ((int)row.GetRowField(PirateType) == pirateType && (int)row.GetRowField(Level) > max)
			{
				max = (int)row.GetRowField(Level);
			}
		}
		return max;
	}
}
