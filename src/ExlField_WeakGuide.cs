/// <summary>
/// 弱引导: the building and target a light guide points at and the size of its mark.
/// </summary>
public class ExlField_WeakGuide
{
	public static readonly int ID;
	public static readonly int BuildingID;
	public static readonly int Target;
	public static readonly int Xscale;
	public static readonly int Yscale;

	static ExlField_WeakGuide()
	{
		ExlData data = ExlDataMgr.WeakGuide;
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
			data.GetFieldByName("BuildingID", out BuildingID);
			data.GetFieldByName("Target", out Target);
			data.GetFieldByName("Xscale", out Xscale);
			data.GetFieldByName("Yscale", out Yscale);
		}
	}
}
