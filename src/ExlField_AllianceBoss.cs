/// <summary>
/// Resolves the AllianceBoss column indices once from ExlDataMgr.AllianceBoss. It also provides a
/// name lookup for a boss id.
/// </summary>
public class ExlField_AllianceBoss
{

	public static readonly int BossID;
	public static readonly int Name;
	public static readonly int BossLevel;
	public static readonly int Picture;
	public static readonly int Info;


	static ExlField_AllianceBoss()
	{
		ExlData data = ExlDataMgr.AllianceBoss;
		if(data != null)
		{
			data.GetFieldByName("BossID",out BossID);
			data.GetFieldByName("Name",out Name);
			data.GetFieldByName("BossLevel",out BossLevel);
			data.GetFieldByName("Picture",out Picture);
			data.GetFieldByName("Info",out Info);
		}
	}


	public static string GetAllianceBossName(int id)
	{
		ExlRow row = ExlDataMgr.AllianceBoss.GetRowById(id);
		if(row != null)
		{
			// The Name cell is used as a key for ExlDataMgr.GetTranslation. An id with no row
			// returns string.Empty instead.
			return ExlDataMgr.GetTranslation(row.GetRowField(Name).ToString());
		}
		return string.Empty;
	}
}
