/// <summary>
/// Column indexes for watchtower levels (table WatchTowerUP): the extra information unlocked at
/// each level and its text.
/// </summary>
public class ExlField_WatchTower
{
	public static readonly int ID;
	public static readonly int Extra;
	public static readonly int InfoText;

	static ExlField_WatchTower ()
	{
		ExlData tableData = ExlDataMgr.WatchTowerUP;
		if(tableData!=null)
		{
			tableData.GetFieldByName ("ID", out ID);
			tableData.GetFieldByName ("Extra", out Extra);
			tableData.GetFieldByName ("InfoText", out InfoText);
		}
	}
}
