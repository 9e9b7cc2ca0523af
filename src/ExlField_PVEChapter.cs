/*
 * Resolves PVEChapter column indices once and exposes per-chapter getters. Each getter finds a row
 * with GetRowById and reads one cell from it. Name and description go through
 * ExlDataMgr.GetTranslation. When the id has no row, the picture getters fall back to an empty
 * string or 0, and GetProChapterId returns -1.
 */
using UnityEngine;

public class ExlField_PVEChapter
{
    public static readonly int ChapterId;
    public static readonly int ProChapterId;
    public static readonly int PictureType;
    public static readonly int PictureRoute;
    public static readonly int ChapterName;
    public static readonly int ChapterDescription;
    public static readonly int RewardIds;
    public static readonly int RewardNums;
    public static readonly int PictureRouteType;

	static ExlField_PVEChapter ()
	{
		// If the table is null, every index stays 0.
		ExlData data = ExlDataMgr.PVEChapter;
		if (null != data) {
			data.GetFieldByName ("ChapterId", out ChapterId);
			data.GetFieldByName ("ProChapterId", out ProChapterId);
			data.GetFieldByName ("PictureType", out PictureType);
			data.GetFieldByName ("PictureRoute", out PictureRoute);
			data.GetFieldByName ("ChapterName", out ChapterName);
			data.GetFieldByName ("ChapterDescription", out ChapterDescription);
			data.GetFieldByName ("RewardIds", out RewardIds);
			data.GetFieldByName ("RewardNums", out RewardNums);
		    data.GetFieldByName ("PictureRouteType", out PictureRouteType);
		}
	}

    public static string GetPictureRoute(int chapterId)
    {
        string str = string.Empty;
        // Returns the cell as text, or an empty string when chapterId has no row.
        ExlRow line = ExlDataMgr.PVEChapter.GetRowById (chapterId);
        if (line != null)
        {
            str = line.GetRowField(PictureRoute).ToString();
        }
        return str;
    }
    //章节名称
    public static string GetChapterName(int chapterId)
    {
        // chapterId must exist in the table, because the row is dereferenced without a null check,
        // and the same holds for GetChapterDescription.
        ExlRow line = ExlDataMgr.PVEChapter.GetRowById(chapterId);
        return ExlDataMgr.GetTranslation(line.GetRowField(ChapterName).ToString());
    }
    //章节描述
    public static string GetChapterDescription(int chapterId)
    {
        ExlRow line = ExlDataMgr.PVEChapter.GetRowById(chapterId);
        return ExlDataMgr.GetTranslation(line.GetRowField(ChapterDescription).ToString());
    }
    public static int GetPictureType(int chapterId)
    {
        // This local shadows the static field, which is why the field is qualified with the class
        // name two lines below.
        int PictureType = 0;
        ExlRow line = ExlDataMgr.PVEChapter.GetRowById(chapterId);
        if (line != null)
        {
            PictureType = (int)line.GetRowField(ExlField_PVEChapter.PictureType);
        }
        return PictureType;
    }

    public static int GetProChapterId(int orderId)
    {
        // Returns -1 when there is no row, otherwise the ProChapterId cell unboxed as int.
        ExlRow row = ExlDataMgr.PVEChapter.GetRowById(orderId);
        if (row == null)
            return -1;
        else
        {
            int proChapterId = (int)row.GetRowField(ExlField_PVEChapter.ProChapterId);
            return proChapterId;
        }
    }
}
