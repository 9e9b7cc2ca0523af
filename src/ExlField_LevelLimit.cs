/*
 * Resolves the LevelLimit table's Quality, PromoteLevel, MaxLevel and QualityPromote column
 * handles once; they stay 0 when the table is not loaded.
 */
using UnityEngine;


public class ExlField_LevelLimit
{
	public static readonly int Quality;
	public static readonly int PromoteLevel;
	public static readonly int MaxLevel;
	public static readonly int QualityPromote;
	
	static ExlField_LevelLimit()
	{
		ExlData xmlData = ExlDataMgr.LevelLimit;
		
		if(xmlData != null)
		{
			xmlData.GetFieldByName("Quality", out Quality);
			xmlData.GetFieldByName("PromoteLevel", out PromoteLevel);
			xmlData.GetFieldByName("MaxLevel", out MaxLevel);
			xmlData.GetFieldByName("QualityPromote", out QualityPromote);
		}
	}
}
