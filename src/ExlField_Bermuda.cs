/// <summary>
/// Keeps the column indexes of the Bermuda table's defense and scoring columns in static fields,
/// set once in the static constructor; if ExlDataMgr.Bermuda is null at that time, all eight stay
/// at 0.
/// </summary>
public class ExlField_Bermuda
{
	public static readonly int Id;
	public static readonly int FirstDefend;
	public static readonly int FirstTime;
	public static readonly int SecondDefend;
	public static readonly int FailScore;
	public static readonly int SuccessScore;
	public static readonly int SpaceTime;
	public static readonly int AddDefend;


	static ExlField_Bermuda()
	{
		ExlData Data = ExlDataMgr.Bermuda; if (Data == null) return;
		Data.GetFieldByName("Id", out Id);
		Data.GetFieldByName("FirstDefend", out FirstDefend);
		Data.GetFieldByName("FirstTime", out FirstTime);
		Data.GetFieldByName("SecondDefend", out SecondDefend);
		Data.GetFieldByName("FailScore", out FailScore);
		Data.GetFieldByName("SuccessScore", out SuccessScore);
		Data.GetFieldByName("SpaceTime", out SpaceTime);
		Data.GetFieldByName("AddDefend", out AddDefend);
	}
}
