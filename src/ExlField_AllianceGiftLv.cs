/// <summary>
/// Resolves the AllianceGiftLv column indices and reads per-level values: the experience needed,
/// the translated general text and description, the general quality, and the tower range and
/// repair. Every method looks up a row of ExlDataMgr.AllianceGiftLv by the level or id passed in. A
/// missing row returns 0 or string.Empty.
/// </summary>
public class ExlField_AllianceGiftLv
{

	public static readonly int Gift_Lv;
	public static readonly int GiftExp;
	public static readonly int GiftGeneralQua;
	public static readonly int General;
	public static readonly int General_Info;
	public static readonly int AllianceRange;
	public static readonly int AllianceRepair;


	static ExlField_AllianceGiftLv()
	{
		ExlData data = ExlDataMgr.AllianceGiftLv;
		if(data != null)
		{
			data.GetFieldByName("Gift_Lv",out Gift_Lv);
			data.GetFieldByName("GiftExp",out GiftExp);
			// The GiftGeneralQua field is filled from the column named "GeneralQua", not from a
			// column matching its own name.
			data.GetFieldByName("GeneralQua",out GiftGeneralQua);
			data.GetFieldByName("General",out General);
			data.GetFieldByName("General_Info",out General_Info);
			data.GetFieldByName("AllianceRange",out AllianceRange);
			data.GetFieldByName("AllianceRepair",out AllianceRepair);
		}
	}


	public static int GetGiftUpExp(int giftLv)
	{
		ExlRow row = ExlDataMgr.AllianceGiftLv.GetRowById(giftLv);
		if(row != null)
		{
			// The cell must hold a boxed int, or the cast throws.
			return (int)row.GetRowField(GiftExp);
		}
		return 0;
	}
	public static string GetGiftGeneral(int giftlv)
	{
		ExlRow row = ExlDataMgr.AllianceGiftLv.GetRowById(giftlv);
		if(row != null)
		{
			return ExlDataMgr.GetTranslation(row.GetRowField(General).ToString());
		}

		return string.Empty;
	}
	
	public static string GetGiftGeneralDes(int giftlv)
	{
		ExlRow row = ExlDataMgr.AllianceGiftLv.GetRowById(giftlv);
		if(row != null)
		{
			return ExlDataMgr.GetTranslation(row.GetRowField(General_Info).ToString());
		}
		
		return string.Empty;
	}
	

	public static int GetGiftGeneralQua(int level)
	{
		// The row is fetched with level as its id.
		ExlRow row = ExlDataMgr.AllianceGiftLv.GetRowById(level);
		if(row != null)
		{
			int a = (int)row.GetRowField(Gift_Lv);
			// The row's Gift_Lv cell must also equal level. If it does not, the method returns 0
			// instead of reading GiftGeneralQua.
			if(level == a)
			{
				return int.Parse(row.GetRowField(GiftGeneralQua).ToString());
			}
		}
		
		return 0;
	}
	

	public static int GetAllianceTowerRange(int id)
	{
		ExlRow row = ExlDataMgr.AllianceGiftLv.GetRowById(id);
		if(row != null)
		{
			// The cell is parsed from its text, so any stored type whose text is an integer works.
			// Non-integer text throws FormatException.
			return int.Parse(row.GetRowField(AllianceRange).ToString());
		}
		return 0;
	}
	

	public static int GetAllianceTowerRepair(int id)
	{
		ExlRow row = ExlDataMgr.AllianceGiftLv.GetRowById(id);
		if(row != null)
		{
			return int.Parse(row.GetRowField(AllianceRepair).ToString());
		}
		return 0;
	}
}
