/// <summary>
/// How a VIP perk line is shown at each VIP level (table VipShow): Quality, Effect and Sort hold
/// one value per level separated by '|', the last value serving the higher levels.
/// </summary>
public class ExlField_VIPShow
{
	public static readonly int ID;
	public static readonly int Quality;
	public static readonly int Effect;
	public static readonly int Sort;

	static ExlField_VIPShow()
	{
		ExlData data = ExlDataMgr.VipShow;
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("Quality", out Quality);
			data.GetFieldByName("Effect", out Effect);
			data.GetFieldByName("Sort", out Sort);
		}
	}

	public static int GetQuality(int id, int lv)
	{
		return GetLevelValue(id, lv, Quality);
	}

	public static int GetEffect(int id, int lv)
	{
		return GetLevelValue(id, lv, Effect);
	}

	public static int GetSort(int id, int lv)
	{
		return GetLevelValue(id, lv, Sort);
	}

	private static int GetLevelValue(int id, int lv, int field)
	{
		ExlRow row = ExlDataMgr.VipShow.GetRowById(id);
		if (row == null)
		{
			return 0;
		}
		string[] values = row.GetRowField(field).ToString().Split('|');
		return int.Parse(values[System.Math.Min(lv, values.Length - 1)]);
	}
}
