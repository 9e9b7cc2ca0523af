/// <summary>
/// Resolves the AllianceInfo column indices and returns a row's translated text or resource name by
/// info id. A missing row gives string.Empty.
/// </summary>
public class ExlField_AllianceInfo
{

	public static readonly int InfoID;
	public static readonly int Text;
	public static readonly int ChatroomID;
	public static readonly int Res;


	static ExlField_AllianceInfo()
	{
		ExlData data = ExlDataMgr.AllianceInfo;
		if(data != null)
		{
			data.GetFieldByName("InfoID",out InfoID);
			data.GetFieldByName("Text",out Text);
			data.GetFieldByName("ChatroomID",out ChatroomID);
			// The Res field is filled from the column named "Icon".
			data.GetFieldByName("Icon",out Res);
		}
	}


	public static string GetText(int infoId)
	{
		string str = string.Empty;
		ExlRow row = ExlDataMgr.AllianceInfo.GetRowById(infoId);
		if(row != null)
		{
			str = ExlDataMgr.GetTranslation(row.GetRowField(Text).ToString());
		}
		return str;
	}
	
	public static string GetRes(int infoId)
	{
		string str = string.Empty;
		ExlRow row = ExlDataMgr.AllianceInfo.GetRowById(infoId);
		if(row != null)
		{
			// The Icon cell also passes through GetTranslation, just as the text does in GetText.
			str = ExlDataMgr.GetTranslation(row.GetRowField(Res).ToString());
		}
		return str;
	}
}
