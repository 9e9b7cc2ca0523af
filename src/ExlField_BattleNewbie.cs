/// <summary>
/// Keeps the Id, Text and Picture column indexes of the BattleNewbie table in static fields, set at
/// type initialization.
/// </summary>
public class ExlField_BattleNewbie
{
	public static readonly int Id;
	public static readonly int Text;
	public static readonly int Picture;


	static ExlField_BattleNewbie()
	{
		ExlData Data = ExlDataMgr.BattleNewbie; if (Data == null) return;
		Data.GetFieldByName("Id", out Id);
		Data.GetFieldByName("Text", out Text);
		Data.GetFieldByName("Picture", out Picture);
	}
}
