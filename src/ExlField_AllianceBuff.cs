/// <summary>
/// Resolves the AllianceBuff column indices once, in the static constructor, from
/// ExlDataMgr.AllianceBuff. If that table is null when the class is first used, every index is left
/// at 0.
/// </summary>
public class ExlField_AllianceBuff
{

	public static readonly int ID;
	public static readonly int AllianceBuffName;
	public static readonly int BoostsDes;
	public static readonly int Res;
	public static readonly int AllianceBuff_ID;
	public static readonly int AllianceBuff_LV;
	public static readonly int BoostsID_1;
	public static readonly int BoostsNUM_1;
	public static readonly int BoostsID_2;
	public static readonly int BoostsNUM_2;
	public static readonly int BoostsID_3;
	public static readonly int BoostsNUM_3;


	static ExlField_AllianceBuff()
	{
		ExlData data = ExlDataMgr.AllianceBuff;
		if(data != null)
		{
			data.GetFieldByName("ID",out ID);
			data.GetFieldByName("AllianceBuffName",out AllianceBuffName);
			data.GetFieldByName("BoostsDes",out BoostsDes);
			data.GetFieldByName("Res",out Res);
			data.GetFieldByName("AllianceBuff_ID",out AllianceBuff_ID);
			data.GetFieldByName("AllianceBuff_LV",out AllianceBuff_LV);
			// There are three boost slots, each a BoostsID and BoostsNUM pair. Each pair is
			// resolved by its own numbered names.
			data.GetFieldByName("BoostsID_1",out BoostsID_1);
			data.GetFieldByName("BoostsNUM_1",out BoostsNUM_1);
			data.GetFieldByName("BoostsID_2",out BoostsID_2);
			data.GetFieldByName("BoostsNUM_2",out BoostsNUM_2);
			data.GetFieldByName("BoostsID_3",out BoostsID_3);
			data.GetFieldByName("BoostsNUM_3",out BoostsNUM_3);
		}
	}
}
