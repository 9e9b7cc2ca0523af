/// <summary>
/// Resolves the BaseUP table's columns to static indexes in a static constructor, which runs once
/// before any field is first read. Each field takes the column with exactly its own name. Callers
/// read a row's cells by passing these indexes to GetRowField, so a column missing from the table
/// only shows up through whatever GetFieldByName outputs for it.
/// </summary>
public class ExlField_BaseUP
{
	public static readonly int ID;
	public static readonly int Level;
	public static readonly int NeedBuilding_1;
	public static readonly int NeedBuilding_1_lv;
	public static readonly int NeedBuilding_2;
	public static readonly int NeedBuilding_2_lv;
	public static readonly int NeedStone;
	public static readonly int NeedWood;
	public static readonly int NeedOre;
	public static readonly int NeedFood;
	public static readonly int HeroXp;
	public static readonly int Power;
	public static readonly int OriginalTime;
	public static readonly int Res;
	public static readonly int MarchCapacity;
	public static readonly int MarchCapacityText;
	public static readonly int MarchSlots;
	public static readonly int AllianceHelpMax;
	public static readonly int AdditionalBenefits;
	public static readonly int Info_1;
	public static readonly int Info_2;
	public static readonly int Info_3;
	public static readonly int ServerID;

	static ExlField_BaseUP()
	{
		// If ExlDataMgr.BaseUP is null at initialization, none of the lookups run and all
		// twenty-three indexes keep the int default of 0; the constructor does not run again
		// later, so loading the table afterwards does not fill them.
		ExlData Data = ExlDataMgr.BaseUP; if (Data == null) return;
		Data.GetFieldByName("ID", out ID);
		Data.GetFieldByName("Level", out Level);
		Data.GetFieldByName("NeedBuilding_1", out NeedBuilding_1);
		Data.GetFieldByName("NeedBuilding_1_lv", out NeedBuilding_1_lv);
		Data.GetFieldByName("NeedBuilding_2", out NeedBuilding_2);
		Data.GetFieldByName("NeedBuilding_2_lv", out NeedBuilding_2_lv);
		Data.GetFieldByName("NeedStone", out NeedStone);
		Data.GetFieldByName("NeedWood", out NeedWood);
		Data.GetFieldByName("NeedOre", out NeedOre);
		Data.GetFieldByName("NeedFood", out NeedFood);
		Data.GetFieldByName("HeroXp", out HeroXp);
		Data.GetFieldByName("Power", out Power);
		Data.GetFieldByName("OriginalTime", out OriginalTime);
		Data.GetFieldByName("Res", out Res);
		Data.GetFieldByName("MarchCapacity", out MarchCapacity);
		Data.GetFieldByName("MarchCapacityText", out MarchCapacityText);
		Data.GetFieldByName("MarchSlots", out MarchSlots);
		Data.GetFieldByName("AllianceHelpMax", out AllianceHelpMax);
		Data.GetFieldByName("AdditionalBenefits", out AdditionalBenefits);
		Data.GetFieldByName("Info_1", out Info_1);
		Data.GetFieldByName("Info_2", out Info_2);
		Data.GetFieldByName("Info_3", out Info_3);
		Data.GetFieldByName("ServerID", out ServerID);
	}
}
