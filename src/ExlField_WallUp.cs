/// <summary>
/// Column indexes for wall levels.
/// </summary>
public class ExlField_WallUp
{
	public static readonly int MaxTrapCount;
	public static readonly int MaxTrapCountText;

	/// <summary>
	/// If the WallUp table is not loaded, both indexes stay 0. MaxTrapCountText is a separate
	/// column from MaxTrapCount.
	/// </summary>
	static ExlField_WallUp ()
	{
		ExlData tableData = ExlDataMgr.WallUp;
		if(tableData!=null)
		{
			tableData.GetFieldByName ("MaxTrapCount", out MaxTrapCount);
			tableData.GetFieldByName ("MaxTrapCountText", out MaxTrapCountText);
		}
	}
}
