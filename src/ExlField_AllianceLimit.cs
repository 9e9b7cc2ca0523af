/// <summary>
/// Looks up the AllianceLimit table's columns by name once, in the static constructor, and keeps
/// their indexes in static fields. Each helper fetches a row with GetRowById and reads one of those
/// indexes through GetRowField, so the lookups must succeed before the helpers return meaningful
/// data. If ExlDataMgr.AllianceLimit is null when the type initializes, every index keeps the int
/// default of 0.
/// </summary>
public class ExlField_AllianceLimit
{
	public static readonly int Limits;
	public static readonly int LimitsName;
	public static readonly int LimitsBtnName;
	public static readonly int show_1;
	public static readonly int show_2;
	public static readonly int CostType;
	public static readonly int Arg1;
	public static readonly int Arg2;
	public static readonly int Arg3;
	public static readonly int Rank1;
	public static readonly int Rank2;
	public static readonly int Rank3;
	public static readonly int Rank4;
	public static readonly int Rank5;
	public static readonly int Res;

	static ExlField_AllianceLimit()
	{
		ExlData Data = ExlDataMgr.AllianceLimit; if (Data == null) return;
		Data.GetFieldByName("Limits", out Limits);
		Data.GetFieldByName("LimitsName", out LimitsName);
		// The field and the column have different names here: LimitsBtnName is filled from the
		// column ButtonName.
		Data.GetFieldByName("ButtonName", out LimitsBtnName);
		Data.GetFieldByName("Show_1", out show_1);
		Data.GetFieldByName("Show_2", out show_2);
		Data.GetFieldByName("CostType", out CostType);
		Data.GetFieldByName("Arg1", out Arg1);
		Data.GetFieldByName("Arg2", out Arg2);
		Data.GetFieldByName("Arg3", out Arg3);
		Data.GetFieldByName("Rank1", out Rank1);
		Data.GetFieldByName("Rank2", out Rank2);
		Data.GetFieldByName("Rank3", out Rank3);
		Data.GetFieldByName("Rank4", out Rank4);
		Data.GetFieldByName("Rank5", out Rank5);
		Data.GetFieldByName("Res", out Res);
	}
	/// <summary>
	/// Returns the Arg1 cell as text, or the four-letter string "null" rather than a null reference
	/// when no row has that id.
	/// </summary>
	public static string GetAllianceLimitArg1(int limitsId)
	{
		ExlRow row = ExlDataMgr.AllianceLimit.GetRowById(limitsId);
		if (row != null)
		{
			return row.GetRowField(Arg1).ToString();
		}
		return "null";
	}
	public static int GetAllianceLimitRank(int limitsId,int rankLevel)
	{
		ExlRow row = ExlDataMgr.AllianceLimit.GetRowById(limitsId);
		if (row != null)
		{
			// rankLevel 1 to 5 picks Rank1 to Rank5; any other level falls through to return 0,
			// the same result as a missing row.
			switch (rankLevel)
			{
			case 1:
				return (int)row.GetRowField(Rank1);
			case 2:
				return (int)row.GetRowField(Rank2);
			case 3:
				return (int)row.GetRowField(Rank3);
			case 4:
				return (int)row.GetRowField(Rank4);
			case 5:
				return (int)row.GetRowField(Rank5);
			}

		}
		return 0;
	}
	public static int GetAllianceBuildingCost(int id=18)
	{
		ExlRow row = ExlDataMgr.AllianceLimit.GetRowById(id);
		if (row != null)
		{
			// Arg1 is turned to text and parsed, so a non-numeric cell makes int.Parse throw a
			// FormatException; a missing row gives 0.
			return int.Parse(row.GetRowField(Arg1).ToString());
		}
		return 0;
	}
}
