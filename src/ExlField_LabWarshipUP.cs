/*
 * Resolves the LabWarshipUP table's column handles once, in the static constructor; this class has
 * no row readers of its own.
 */
using UnityEngine;


public class ExlField_LabWarshipUP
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
	public static readonly int ResearchSpeed;
	public static readonly int ResearchSpeedText;

	
	/// <summary>
	/// Looks up the same fourteen column names that LabImprovedUP reads, from ID to
	/// ResearchSpeedText, but in a separate table, so the two sets of handles can differ. When this
	/// table is missing, every handle stays 0.
	/// </summary>
	static ExlField_LabWarshipUP()
	{
		ExlData xmlData = ExlDataMgr.LabWarshipUP;
		
		if(xmlData != null)
		{
            xmlData.GetFieldByName("ID", out ID);
			xmlData.GetFieldByName("NeedBuilding_1", out NeedBuilding_1);
			xmlData.GetFieldByName("NeedBuilding_1_1v", out NeedBuilding_1_1v);
			xmlData.GetFieldByName("NeedBuilding_2", out NeedBuilding_2);
			xmlData.GetFieldByName("NeedBuilding_2_1v", out NeedBuilding_2_1v);
			xmlData.GetFieldByName("NeedStone", out NeedStone);
			xmlData.GetFieldByName("NeedWood", out NeedWood);
			xmlData.GetFieldByName("NeedOre", out NeedOre);
			xmlData.GetFieldByName("NeedFood", out NeedFood);
			xmlData.GetFieldByName("HeroXp", out HeroXp);
			xmlData.GetFieldByName("Power", out Power);
			xmlData.GetFieldByName("OriginalTime", out OriginalTime);
			xmlData.GetFieldByName("ResearchSpeed", out ResearchSpeed);
            xmlData.GetFieldByName("ResearchSpeedText", out ResearchSpeedText);
        }
	}
}
