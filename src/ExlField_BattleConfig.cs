/// <summary>
/// Maps the BattleConfig table's Id and Arg1 to Arg4 columns to static indexes, and reads one cell
/// of the row whose id is a BattleConfigEnum value, either as an int or as text.
/// </summary>
public class ExlField_BattleConfig
{
	public static readonly int Id;
	public static readonly int Arg1;
	public static readonly int Arg2;
	public static readonly int Arg3;
	public static readonly int Arg4;

	static ExlField_BattleConfig()
	{
		ExlData Data = ExlDataMgr.BattleConfig; if (Data == null) return;
		Data.GetFieldByName("Id", out Id);
		Data.GetFieldByName("Arg1", out Arg1);
		Data.GetFieldByName("Arg2", out Arg2);
		Data.GetFieldByName("Arg3", out Arg3);
		Data.GetFieldByName("Arg4", out Arg4);
	}
	public static int GetArgInt(BattleConfigEnum configEnum, int index)
	{
		ExlData exldata = ExlDataMgr.BattleConfig;
		ExlRow row=exldata.GetRowById((int)configEnum);
		
		if (row != null)
		{
			// index is a column index, such as Arg1 to Arg4 above. A non-numeric cell makes
			// int.Parse throw, and a missing row returns 0.
			return int.Parse(row.GetRowField(index).ToString());
		}
		return 0;
	}
	public static string GetArgStr(BattleConfigEnum configEnum, int index)
	{
		ExlData exldata = ExlDataMgr.BattleConfig;
		ExlRow row = exldata.GetRowById((int)configEnum);
		if (row != null)
		{
			return row.GetRowField(index).ToString();
		}
		return string.Empty;
	}

}
