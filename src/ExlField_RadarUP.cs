/*
 * Resolves the Level, Info_1, Info_2 and ServerID column indexes of the RadarUP table once, before
 * the class is first used.
 */
using UnityEngine;

public class ExlField_RadarUP
{
	public static readonly int Level;
	public static readonly int Info_1;
	public static readonly int Info_2;
	public static readonly int ServerID;


	static ExlField_RadarUP()
	{
		ExlData tableData = ExlDataMgr.RadarUP;
		tableData.GetFieldByName ("Level", out Level);	
		tableData.GetFieldByName("Info_1",out Info_1);
		tableData.GetFieldByName("Info_2",out Info_2);
		tableData.GetFieldByName("ServerID",out ServerID);
	}

}
