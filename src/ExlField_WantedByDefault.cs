/// <summary>
/// 默认通缉海盗: the pirate shown in each wanted slot (row id = slot number, from 1) before the
/// server sends its own.
/// </summary>
public class ExlField_WantedByDefault
{
	public static readonly int ID;
	public static readonly int PirateID;

	static ExlField_WantedByDefault()
	{
		ExlData data = ExlDataMgr.WantedByDefault;
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("PirateID", out PirateID);
		}
	}

	public static int GetPirateID(int slot)
	{
		ExlRow row = ExlDataMgr.WantedByDefault.GetRowById(slot);
		return row != null ? (int)row.GetRowField(PirateID) : 0;
	}
}
