/*
 * Resolves the LabImprovedUP table's column handles once, in the static constructor, so other code
 * can read its rows column by column. No rows are read here. Each public field holds only the
 * handle for the column named in its GetFieldByName call, and all of them stay 0 when the table is
 * not loaded.
 */
using UnityEngine;


public class ExlField_LabImprovedUP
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
    public static readonly int Info_1;
    public static readonly int Info_2;
    public static readonly int Info_3;
    public static readonly int ServerID;
	public static readonly int Level;

	
	/// <summary>
	/// Field names match column headers one to one. This table also has the Info_1 to Info_3,
	/// ServerID and Level columns, which the LabWarshipUP class does not resolve.
	/// </summary>
	static ExlField_LabImprovedUP()
	{
		ExlData xmlData = ExlDataMgr.LabImprovedUP;
		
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
            xmlData.GetFieldByName("Info_1", out Info_1);
            xmlData.GetFieldByName("Info_2", out Info_2);
            xmlData.GetFieldByName("Info_3", out Info_3);
            xmlData.GetFieldByName("ServerID", out ServerID);
			xmlData.GetFieldByName("Level", out Level);
        }
	}
}
