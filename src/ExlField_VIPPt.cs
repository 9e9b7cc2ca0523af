/// <summary>
/// Daily VIP points: for each VIP level, the base points, the extra per login day and the day cap.
/// </summary>
public class ExlField_VIPPt
{
	public static readonly int VIP;
	public static readonly int Day;
	public static readonly int BasePt;
	public static readonly int ExtraAdd;

	static ExlField_VIPPt()
	{
		ExlData data = ExlDataMgr.VIPPt;
		if (data != null)
		{
			data.GetFieldByName("VIP", out VIP);
			data.GetFieldByName("Day", out Day);
			data.GetFieldByName("BasePt", out BasePt);
			data.GetFieldByName("ExtraAdd", out ExtraAdd);
		}
	}
}
