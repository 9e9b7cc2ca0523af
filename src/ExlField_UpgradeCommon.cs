/// <summary>
/// The columns that every building upgrade table (BaseUP, FactoryUP, DockUP ...) has in common:
/// required buildings, resources, time, power and hero experience of each level. The positions
/// are read from BaseUP and hold for the other upgrade tables.
/// </summary>
public class ExlField_UpgradeCommon
{
	public static readonly int NeedBuilding_1;
	public static readonly int NeedBuilding_1_lv;
	public static readonly int NeedBuilding_2;
	public static readonly int NeedBuilding_2_lv;
	public static readonly int NeedWood;
	public static readonly int NeedStone;
	public static readonly int NeedOre;
	public static readonly int OriginalTime;
	public static readonly int Power;
	public static readonly int HeroXp;

	static ExlField_UpgradeCommon()
	{
		ExlData data = ExlDataMgr.BaseUP;
		if (data != null)
		{
			data.GetFieldByName("NeedBuilding_1", out NeedBuilding_1);
			data.GetFieldByName("NeedBuilding_1_lv", out NeedBuilding_1_lv);
			data.GetFieldByName("NeedBuilding_2", out NeedBuilding_2);
			data.GetFieldByName("NeedBuilding_2_lv", out NeedBuilding_2_lv);
			data.GetFieldByName("NeedWood", out NeedWood);
			data.GetFieldByName("NeedStone", out NeedStone);
			data.GetFieldByName("NeedOre", out NeedOre);
			data.GetFieldByName("OriginalTime", out OriginalTime);
			data.GetFieldByName("Power", out Power);
			data.GetFieldByName("HeroXp", out HeroXp);
		}
	}
}
