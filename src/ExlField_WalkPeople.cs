/// <summary>
/// 城内行人: which walk type each walker follows, its speed, stand times and pictures.
/// </summary>
public class ExlField_WalkPeople
{
	public static readonly int PeopleId;
	public static readonly int PeopleType;
	public static readonly int WalkID;
	public static readonly int Speed;
	public static readonly int StandPro;
	public static readonly int StandTime1;
	public static readonly int StandTime2;
	public static readonly int ResId1;
	public static readonly int ResId2;
	public static readonly int ResId3;
	public static readonly int ResId4;
	public static readonly int ResId5;
	public static readonly int ResId6;

	/// <summary>
	/// Runs once, on the first use of any member; if the WalkPeople table is not loaded, every
	/// index stays 0.
	/// </summary>
	static ExlField_WalkPeople()
	{
		ExlData data = ExlDataMgr.WalkPeople;
		if (data != null)
		{
			data.GetFieldByName("PeopleId", out PeopleId);
			data.GetFieldByName("PeopleType", out PeopleType);
			data.GetFieldByName("WalkID", out WalkID);
			data.GetFieldByName("Speed", out Speed);
			data.GetFieldByName("StandPro", out StandPro);
			data.GetFieldByName("StandTime1", out StandTime1);
			data.GetFieldByName("StandTime2", out StandTime2);
			data.GetFieldByName("ResId1", out ResId1);
			data.GetFieldByName("ResId2", out ResId2);
			data.GetFieldByName("ResId3", out ResId3);
			data.GetFieldByName("ResId4", out ResId4);
			data.GetFieldByName("ResId5", out ResId5);
			data.GetFieldByName("ResId6", out ResId6);
		}
	}

	/// <summary>
	/// The first walker that follows the walk type; 0 when none does.
	/// </summary>
	public static int GetWalkPeopleId(int walkId)
	{
		// The rows are scanned in table order, so when several walkers follow the same walk type,
		// only the first one is ever returned.
		for (int i = 0; i < ExlDataMgr.WalkPeople.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.WalkPeople.GetRowByIndex(i);
			// The cell is parsed from its text form, so this works whether it holds a number or a
			// string; text that is not an integer throws FormatException.
			if (int.Parse(row.GetRowField(WalkID).ToString()) == walkId)
			{
				return int.Parse(row.GetRowField(PeopleId).ToString());
			}
		}
		// 0 is returned when no row matches the walk type.
		return 0;
	}
}
