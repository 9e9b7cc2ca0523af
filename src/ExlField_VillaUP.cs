/// <summary>
/// Column indexes for villa (nuclear reactor) levels.
/// </summary>
public class ExlField_VillaUP
{
	public static readonly int ID;
	public static readonly int HourlyIncome;
	public static readonly int TrainCapacity;
	public static readonly int TrainCapacityText;

	static ExlField_VillaUP ()
	{
		ExlData tableData = ExlDataMgr.VillaUP;
		if(tableData!=null)
		{
			tableData.GetFieldByName ("ID", out ID);
			tableData.GetFieldByName ("HourlyIncome", out HourlyIncome);
			tableData.GetFieldByName ("TrainCapacity", out TrainCapacity);
			tableData.GetFieldByName ("TrainCapacityText", out TrainCapacityText);
		}
	}

	/// <summary>
	/// The silver produced per hour at level id; 0 when the level has no row.
	/// </summary>
	public static int GetSilverHourlyIncome(int id)
	{
		ExlRow row = ExlDataMgr.VillaUP.GetRowById(id);
		return row != null ? (int)row.GetRowField(HourlyIncome) : 0;
	}
}
