/// <summary>
/// Resolves the four AllianceColor column indices once from ExlDataMgr.AllianceColor. All of them
/// stay 0 if that table is null.
/// </summary>
public class ExlField_AllianceColor
{

	public static readonly int ColorID;
	public static readonly int RGB_R;
	public static readonly int RGB_G;
	public static readonly int RGB_B;


	static ExlField_AllianceColor()
	{
		ExlData data = ExlDataMgr.AllianceColor;
		if(data != null)
		{
			data.GetFieldByName("ColorID",out ColorID);
			data.GetFieldByName("RGB_R",out RGB_R);
			data.GetFieldByName("RGB_G",out RGB_G);
			data.GetFieldByName("RGB_B",out RGB_B);
		}
	}
}
