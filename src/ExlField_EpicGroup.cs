/*
 * Resolves the EpicGroup table's columns and returns, for a group id, its name, section name,
 * introduction, picture or epic quest id. Every getter passes the cell through
 * ExlDataMgr.GetTranslation and returns string.Empty when the id has no row.
 */
using UnityEngine;

public class ExlField_EpicGroup
{
	
	public static readonly int EpicGroup;
	public static readonly int EpicGroupName;
	public static readonly int Reward_Type;
	public static readonly int Reward_ID;
	public static readonly int Reward_NUM;
	public static readonly int SectionPicture;
	public static readonly int EpicQuestID;
	public static readonly int SectionName;
	public static readonly int SectionIntroduce;
	
	static ExlField_EpicGroup()
	{
		ExlData exlData = ExlDataMgr.EpicGroup;
		if (exlData != null)
		{
			exlData.GetFieldByName("EpicGroup", out EpicGroup);
			exlData.GetFieldByName("EpicGroupName", out EpicGroupName);
			exlData.GetFieldByName("Reward_Type", out Reward_Type);
			exlData.GetFieldByName("Reward_ID", out Reward_ID);
			exlData.GetFieldByName("Reward_NUM", out Reward_NUM);
			exlData.GetFieldByName("SectionPicture", out SectionPicture);
			exlData.GetFieldByName("EpicQuestID", out EpicQuestID);
			exlData.GetFieldByName("SectionName", out SectionName);
			exlData.GetFieldByName("SectionIntroduce", out SectionIntroduce);
		}
	}
	
	public static string GetGroupNameByID(int id)
	{
		ExlRow er = ExlDataMgr.EpicGroup.GetRowById(id);
		if (er != null)
		{
			return ExlDataMgr.GetTranslation(er.GetRowField(EpicGroupName).ToString());
		}
		return string.Empty;
	}
	
	public static string GetSectionNameByID(int id)
	{
		ExlRow er = ExlDataMgr.EpicGroup.GetRowById(id);
		if (er != null)
		{
			return ExlDataMgr.GetTranslation(er.GetRowField(SectionName).ToString());
		}
		return string.Empty;
	}
	
	public static string GetSectionIntroduceByID(int id)
	{
		ExlRow er = ExlDataMgr.EpicGroup.GetRowById(id);
		if (er != null)
		{
			return ExlDataMgr.GetTranslation(er.GetRowField(SectionIntroduce).ToString());
		}
		return string.Empty;
	}
	
	/// <summary>
	/// The picture cell also goes through GetTranslation, the same as the text columns.
	/// </summary>
	public static string GetSectionPictureByID(int id)
	{
		ExlRow er = ExlDataMgr.EpicGroup.GetRowById(id);
		if (er != null)
		{
			return ExlDataMgr.GetTranslation(er.GetRowField(SectionPicture).ToString());
		}
		return string.Empty;
	}
	
	/// <summary>
	/// The quest id comes back as text from GetTranslation, not as a number, so any numeric use
	/// needs parsing by the caller.
	/// </summary>
	public static string GetEpicQuestIDByID(int id)
	{
		ExlRow er = ExlDataMgr.EpicGroup.GetRowById(id);
		if (er != null)
		{
			return ExlDataMgr.GetTranslation(er.GetRowField(EpicQuestID).ToString());
		}
		return string.Empty;
	}
	
}
