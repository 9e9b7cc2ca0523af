/// <summary>
/// Icon and tooltip of each VIP perk line.
/// </summary>
public class ExlField_VIPRes
{
	public static readonly int ID;
	public static readonly int Res;
	public static readonly int Tips;

	static ExlField_VIPRes()
	{
		ExlData data = ExlDataMgr.VIPRes;
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("Res", out Res);
			data.GetFieldByName("Tips", out Tips);
		}
	}

	/// <summary>
	/// The raw icon text; an unknown id gives an empty string.
	/// </summary>
	public static string GetRes(int id)
	{
		ExlRow row = ExlDataMgr.VIPRes.GetRowById(id);
		return row != null ? row.GetRowField(Res).ToString() : string.Empty;
	}

	/// <summary>
	/// The tooltip is looked up through GetTranslation; an unknown id gives an empty string.
	/// </summary>
	public static string GetTips(int id)
	{
		ExlRow row = ExlDataMgr.VIPRes.GetRowById(id);
		return row != null ? ExlDataMgr.GetTranslation(row.GetRowField(Tips).ToString()) : string.Empty;
	}
}
