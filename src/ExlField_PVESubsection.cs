/*
 * Resolves PVESubsection column indices once and answers row queries. Lookups by order id go
 * through GetRowById. Chapter-wide queries scan every row by index and compare its ChapterId.
 * GetProOrderId combines both approaches: it reads a predecessor subsection number and scans the
 * chapter to turn it into an order id. GetSubsectionInfoList splits any '|'-separated cell into
 * strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExlField_PVESubsection
{
    public static readonly int OrderId;
    public static readonly int ChapterId;
    public static readonly int ProSubsectionId;
    public static readonly int Subsection;
    public static readonly int CVID;
    public static readonly int EnemyPicture;
    public static readonly int CV_LV;
    public static readonly int CV_Quality;
    public static readonly int CV_HP;
    public static readonly int CV_Def;
    public static readonly int Plane;
    public static readonly int PlaneLv;
    public static readonly int ShipIDs;
    public static readonly int ShipNums;
    public static readonly int BoostsID;
    public static readonly int BoostsNum;
    public static readonly int RewardIds;
    public static readonly int RewardNums;
    public static readonly int Combat;
    public static readonly int SubsectionName;

    static ExlField_PVESubsection ()
	{
		// If the table is null, every index stays 0.
		ExlData data = ExlDataMgr.PVESubsection;
		if (null != data) {
			data.GetFieldByName ("OrderId", out OrderId);
			data.GetFieldByName ("ChapterId", out ChapterId);
			data.GetFieldByName ("ProSubsectionId", out ProSubsectionId);
			data.GetFieldByName ("Subsection", out Subsection);
			data.GetFieldByName ("CVID", out CVID);
			data.GetFieldByName ("EnemyPicture", out EnemyPicture);
			data.GetFieldByName ("CV_LV", out CV_LV);
			data.GetFieldByName ("CV_Quality", out CV_Quality);
			data.GetFieldByName ("CV_HP", out CV_HP);
			data.GetFieldByName ("CV_Def", out CV_Def);
			data.GetFieldByName ("Plane", out Plane);
			data.GetFieldByName ("PlaneLv", out PlaneLv);
            data.GetFieldByName("ShipIDs", out ShipIDs);
            data.GetFieldByName("ShipNums", out ShipNums);
            data.GetFieldByName("BoostsID", out BoostsID);
            data.GetFieldByName("BoostsNum", out BoostsNum);
			data.GetFieldByName ("RewardIds", out RewardIds);
			data.GetFieldByName ("RewardNums", out RewardNums);
			data.GetFieldByName ("Combat", out Combat);
		    data.GetFieldByName("SubsectionName", out SubsectionName);
		}
	}

    public static string GetEnemyPicture(int orderId)
    {
        string str = string.Empty;
        // Returns the cell as text, or an empty string when orderId has no row.
        ExlRow line = ExlDataMgr.PVESubsection.GetRowById(orderId);
        if (line != null)
        {
            str = line.GetRowField(EnemyPicture).ToString();
        }
        return str;
    }

    //节点标题
    public static string GetSubsectionName(int orderId)
    {
        // orderId must exist, because the row is dereferenced without a null check before the
        // translation lookup.
        ExlRow line = ExlDataMgr.PVESubsection.GetRowById(orderId);
        return ExlDataMgr.GetTranslation(line.GetRowField(ExlField_PVESubsection.SubsectionName).ToString());
    }

    public static int GetProSubsectionId(int orderId)
    {
        // Returns -1 when there is no row, otherwise the ProSubsectionId cell unboxed as int.
        ExlRow row = ExlDataMgr.PVESubsection.GetRowById(orderId);
        if (row == null)
            return -1;
        else
        {
            int proOrderId = (int)row.GetRowField(ExlField_PVESubsection.ProSubsectionId);
            return proOrderId;
        }
    }

    public static int GetProOrderId(int chapterId, int orderId)
    {
        // Example: if order 105 has ProSubsectionId 4, the scan returns the OrderId of the row in
        // chapterId whose Subsection is 4. If orderId is unknown, this value is -1, so only a row
        // with Subsection -1 could match.
        int proSubsectionId = GetProSubsectionId(orderId);
        for (int i = 0; i < ExlDataMgr.PVESubsection.GetRowCount(); i++)
        {
            // This scan has no null check, so GetRowByIndex must return a row for every index
            // below the count.
            ExlRow row = ExlDataMgr.PVESubsection.GetRowByIndex(i);
            int ChapterI =(int) row.GetRowField(ExlField_PVESubsection.ChapterId);
            int SubsectionI =(int) row.GetRowField(ExlField_PVESubsection.Subsection);
            if (ChapterI == chapterId && SubsectionI == proSubsectionId)
            {
                int proOrderId = (int)row.GetRowField(ExlField_PVESubsection.OrderId);
                return proOrderId;
            }
        }
        // Returned when no row in the chapter has the wanted Subsection.
        return -1;
    }

    /// <summary>
    /// 获得章节内所有小节列表
    /// </summary>
    /// <param name="chapterId">Chapter identifier.</param>
    public static List<ExlRow>  GetSubsectionCount(int chapterId)
    {
        // Collects every row whose ChapterId equals chapterId, in table order. When nothing
        // matches, the result is an empty list rather than null.
        List<ExlRow> ExlRowList = new List<ExlRow>();
        for (int i = 0; i < ExlDataMgr.PVESubsection.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.PVESubsection.GetRowByIndex(i);
            int ChapterI = (int)row.GetRowField(ExlField_PVESubsection.ChapterId);
            if (ChapterI == chapterId)
            {
                ExlRowList.Add(row);
            }
        }
        return ExlRowList;
    }

    /// <summary>
    /// Info is a column index, such as one of this class's fields, and it is passed straight to
    /// GetRowField.
    /// </summary>
    public static List<string> GetSubsectionInfoList(int orderId, int Info)
    {
        List<string> strlist = new List<string>();
        ExlRow row = ExlDataMgr.PVESubsection.GetRowById(orderId);
        // An unknown orderId yields an empty list.
        if (row != null)
        {
            string str = row.GetRowField(Info).ToString();
            // For example, "a|b|c" gives three strings. An empty cell gives one empty string, not
            // an empty list.
            string[] splitText = str.Split('|');
            for (int i = 0; i < splitText.Length; i++)
            {
                strlist.Add(splitText[i]);
            }
        }
        return strlist;
    }
}
