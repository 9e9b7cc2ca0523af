/// <summary>
/// Resolves the BarracksUP table's column names to static indexes once, when the type initializes,
/// so callers can pass them to GetRowField. Each field takes the column with exactly its own name,
/// so renaming a column means changing the string here too.
/// </summary>
public class ExlField_BarracksUP
{
	public static readonly int ID;
	public static readonly int NeedBuilding_1;
	public static readonly int NeedBuilding_1_1v;
	public static readonly int NeedBuilding_2;
	public static readonly int NeedBuilding_2_1v;
	public static readonly int NeedStone;
	public static readonly int NeedWood;
	public static readonly int NeedOre;
	public static readonly int NeedFood;
	public static readonly int HeroXp;
	public static readonly int Power;
	public static readonly int OriginalTime;
	public static readonly int Res;
	public static readonly int TrainingSpeed;
	public static readonly int TroopDefense_Bonus;
	public static readonly int TrainingSpeedText;

	static ExlField_BarracksUP()
	{
		// The early return leaves every index at 0 when the table is not loaded, without raising
		// an error.
		ExlData Data = ExlDataMgr.BarracksUP; if (Data == null) return;
		Data.GetFieldByName("ID", out ID);
		Data.GetFieldByName("NeedBuilding_1", out NeedBuilding_1);
		Data.GetFieldByName("NeedBuilding_1_1v", out NeedBuilding_1_1v);
		Data.GetFieldByName("NeedBuilding_2", out NeedBuilding_2);
		Data.GetFieldByName("NeedBuilding_2_1v", out NeedBuilding_2_1v);
		Data.GetFieldByName("NeedStone", out NeedStone);
		Data.GetFieldByName("NeedWood", out NeedWood);
		Data.GetFieldByName("NeedOre", out NeedOre);
		Data.GetFieldByName("NeedFood", out NeedFood);
		Data.GetFieldByName("HeroXp", out HeroXp);
		Data.GetFieldByName("Power", out Power);
		Data.GetFieldByName("OriginalTime", out OriginalTime);
		Data.GetFieldByName("Res", out Res);
		Data.GetFieldByName("TrainingSpeed", out TrainingSpeed);
		Data.GetFieldByName("TroopDefense_Bonus", out TroopDefense_Bonus);
		Data.GetFieldByName("TrainingSpeedText", out TrainingSpeedText);
	}
}
