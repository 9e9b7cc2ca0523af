/// <summary>
/// 舰船评定
/// </summary>
public class ExlField_CVScore
{
    /// <summary>
    /// These are column indices. Each slot n from 1 to 6 has a Text_n, Score_n and Level_n column,
    /// and the three getters map attrIndex 0 to 5 onto slot attrIndex + 1.
    /// </summary>
    public static readonly int CVID;
    public static readonly int Text_1;
    public static readonly int Score_1;
    public static readonly int Level_1;
    public static readonly int Text_2;
    public static readonly int Score_2;
    public static readonly int Level_2;
    public static readonly int Text_3;
    public static readonly int Score_3;
    public static readonly int Level_3;
    public static readonly int Text_4;
    public static readonly int Score_4;
    public static readonly int Level_4;
    public static readonly int Text_5;
    public static readonly int Score_5;
    public static readonly int Level_5;
    public static readonly int Text_6;
    public static readonly int Score_6;
    public static readonly int Level_6;

    static ExlField_CVScore()
    {
        // If the table is not loaded, every index keeps its default of 0.
        ExlData CVScore = ExlDataMgr.CVScore;
        if (CVScore != null)
        {
            CVScore.GetFieldByName("CVId", out CVID);
            CVScore.GetFieldByName("Text_1", out Text_1);
            CVScore.GetFieldByName("Score_1", out Score_1);
            CVScore.GetFieldByName("Level_1", out Level_1);
            CVScore.GetFieldByName("Text_2", out Text_2);
            CVScore.GetFieldByName("Score_2", out Score_2);
            CVScore.GetFieldByName("Level_2", out Level_2);
            CVScore.GetFieldByName("Text_3", out Text_3);
            CVScore.GetFieldByName("Score_3", out Score_3);
            CVScore.GetFieldByName("Level_3", out Level_3);
            CVScore.GetFieldByName("Text_4", out Text_4);
            CVScore.GetFieldByName("Score_4", out Score_4);
            CVScore.GetFieldByName("Level_4", out Level_4);
            CVScore.GetFieldByName("Text_5", out Text_5);
            CVScore.GetFieldByName("Score_5", out Score_5);
            CVScore.GetFieldByName("Level_5", out Level_5);
            CVScore.GetFieldByName("Text_6", out Text_6);
            CVScore.GetFieldByName("Score_6", out Score_6);
            CVScore.GetFieldByName("Level_6", out Level_6);
        }
    }

    public static string GetTitleText(int cvBaseId, int attrIndex)
    {
        // Scans for rows whose CVID equals cvBaseId, reading rows without a null check. In a
        // matching row, attrIndex 0 reads Text_1 and 5 reads Text_6, and the cell is cast to
        // string and passed to GetTranslation. If attrIndex is outside 0 to 5, the matching row
        // returns nothing, the scan goes on, and the method ends with an empty string.
        for (int i = 0; i < ExlDataMgr.CVScore.GetRowCount(); ++i)
        {
            ExlRow RowByIndex = ExlDataMgr.CVScore.GetRowByIndex(i);
            if ((int)RowByIndex.GetRowField(CVID) == cvBaseId)
            {
                if (attrIndex == 0)
                {
                    return ExlDataMgr.GetTranslation((string)RowByIndex.GetRowField(Text_1));
                }
                else if (attrIndex == 1)
                {
                    return ExlDataMgr.GetTranslation((string)RowByIndex.GetRowField(Text_2));
                }
                else if (attrIndex == 2)
                {
                    return ExlDataMgr.GetTranslation((string)RowByIndex.GetRowField(Text_3));
                }
                else if (attrIndex == 3)
                {
                    return ExlDataMgr.GetTranslation((string)RowByIndex.GetRowField(Text_4));
                }
                else if (attrIndex == 4)
                {
                    return ExlDataMgr.GetTranslation((string)RowByIndex.GetRowField(Text_5));
                }
                else if (attrIndex == 5)
                {
                    return ExlDataMgr.GetTranslation((string)RowByIndex.GetRowField(Text_6));
                }
            }
        }
        return string.Empty;
    }

    public static float GetScore(int cvBaseId, int attrIndex)
    {
        // Uses the same scan and slot mapping, but the cell is unboxed with (float), so it must
        // hold a float. An unknown cvBaseId or attrIndex gives 0.
        for (int i = 0; i < ExlDataMgr.CVScore.GetRowCount(); ++i)
        {
            ExlRow RowByIndex = ExlDataMgr.CVScore.GetRowByIndex(i);
            if ((int)RowByIndex.GetRowField(CVID) == cvBaseId)
            {
                if (attrIndex == 0)
                {
                    return (float)RowByIndex.GetRowField(Score_1);
                }
                else if (attrIndex == 1)
                {
                    return (float)RowByIndex.GetRowField(Score_2);
                }
                else if (attrIndex == 2)
                {
                    return (float)RowByIndex.GetRowField(Score_3);
                }
                else if (attrIndex == 3)
                {
                    return (float)RowByIndex.GetRowField(Score_4);
                }
                else if (attrIndex == 4)
                {
                    return (float)RowByIndex.GetRowField(Score_5);
                }
                else if (attrIndex == 5)
                {
                    return (float)RowByIndex.GetRowField(Score_6);
                }
            }
        }
        return 0;
    }

    public static string GetLevel(int cvBaseId, int attrIndex)
    {
        // Uses the same scan and slot mapping. The level cell is returned as stored, without
        // translation, and an unknown id or index gives an empty string.
        for (int i = 0; i < ExlDataMgr.CVScore.GetRowCount(); ++i)
        {
            ExlRow RowByIndex = ExlDataMgr.CVScore.GetRowByIndex(i);
            if ((int)RowByIndex.GetRowField(CVID) == cvBaseId)
            {
                if (attrIndex == 0)
                {
                    return (string)RowByIndex.GetRowField(Level_1);
                }
                else if (attrIndex == 1)
                {
                    return (string)RowByIndex.GetRowField(Level_2);
                }
                else if (attrIndex == 2)
                {
                    return (string)RowByIndex.GetRowField(Level_3);
                }
                else if (attrIndex == 3)
                {
                    return (string)RowByIndex.GetRowField(Level_4);
                }
                else if (attrIndex == 4)
                {
                    return (string)RowByIndex.GetRowField(Level_5);
                }
                else if (attrIndex == 5)
                {
                    return (string)RowByIndex.GetRowField(Level_6);
                }
            }
        }
        return string.Empty;
    }
}
