/// <summary>
/// Keeps the ID, PayGroup and Gift_Lv column indexes of the AllianceWeekCard table in static
/// fields, set at type initialization.
/// </summary>
public class ExlField_AllianceWeekCard
{
	public static readonly int ID;
	public static readonly int PayGroup;
	public static readonly int Gift_Lv;

	static ExlField_AllianceWeekCard()
	{
		ExlData Data = ExlDataMgr.AllianceWeekCard; if (Data == null) return;
		Data.GetFieldByName("ID", out ID);
		Data.GetFieldByName("PayGroup", out PayGroup);
		Data.GetFieldByName("Gift_Lv", out Gift_Lv);
        
	}
}
