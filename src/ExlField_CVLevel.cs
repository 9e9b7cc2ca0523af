/// <summary>
/// Reads the CVLevel table through column indices that the static constructor resolves by name
/// once, before any other member of the class is used. Each lookup then takes a row either by its
/// id (the level) or by scanning every row by index. Quality values 2 through 6 pick one of five
/// parallel columns for experience, power and skill points, and any other quality gives 0.
/// GetMaxExpByLv and GetMaxExpToStringByLv choose the row for the next level, or the current one at
/// the top, and pass it to the row overload. GetUsedExp and GetMaxLevelMaxExp split a quality's
/// experience column into the rows at or below a level and the rows above it.
/// </summary>
public class ExlField_CVLevel
{
    public static readonly int CV_lv;
    public static readonly int CV_ReachExp_2;
    public static readonly int CV_ReachExp_3;
    public static readonly int CV_ReachExp_4;
    public static readonly int CV_ReachExp_5;
    public static readonly int CV_ReachExp_6;
    public static readonly int CV_Power;
    public static readonly int Power_2;
    public static readonly int Power_3;
    public static readonly int Power_4;
    public static readonly int Power_5;
    public static readonly int Power_6;
    public static readonly int CV_SkillPoint;
    public static readonly int SkillPoint_2;
    public static readonly int SkillPoint_3;
    public static readonly int SkillPoint_4;
    public static readonly int SkillPoint_5;
    public static readonly int SkillPoint_6;
    public static readonly int Fire_Level;

    static ExlField_CVLevel()
    {
        // If the table is not loaded, every index keeps its default of 0.
        ExlData CVLebvelExl = ExlDataMgr.CVLevel;
        if (CVLebvelExl != null)
        {
            // GetFieldByName hands each column's index back through out; a static readonly field
            // can only be assigned this way inside the static constructor.
            CVLebvelExl.GetFieldByName("CV_lv", out CV_lv);
            CVLebvelExl.GetFieldByName("ReachExp_2", out CV_ReachExp_2);
            CVLebvelExl.GetFieldByName("ReachExp_3", out CV_ReachExp_3);
            CVLebvelExl.GetFieldByName("ReachExp_4", out CV_ReachExp_4);
            CVLebvelExl.GetFieldByName("ReachExp_5", out CV_ReachExp_5);
            CVLebvelExl.GetFieldByName("ReachExp_6", out CV_ReachExp_6);
            CVLebvelExl.GetFieldByName("Power", out CV_Power);
            CVLebvelExl.GetFieldByName("Power_2", out Power_2);
            CVLebvelExl.GetFieldByName("Power_3", out Power_3);
            CVLebvelExl.GetFieldByName("Power_4", out Power_4);
            CVLebvelExl.GetFieldByName("Power_5", out Power_5);
            CVLebvelExl.GetFieldByName("Power_6", out Power_6);
            CVLebvelExl.GetFieldByName("SkillPoint", out CV_SkillPoint);
            CVLebvelExl.GetFieldByName("SkillPoint_2", out SkillPoint_2);
            CVLebvelExl.GetFieldByName("SkillPoint_3", out SkillPoint_3);
            CVLebvelExl.GetFieldByName("SkillPoint_4", out SkillPoint_4);
            CVLebvelExl.GetFieldByName("SkillPoint_5", out SkillPoint_5);
            CVLebvelExl.GetFieldByName("SkillPoint_6", out SkillPoint_6);
            CVLebvelExl.GetFieldByName("Fire_Level", out Fire_Level);
        }
    }
    /// <summary>
    /// 获取改改造型卡等级经验信息
    /// </summary>
    /// <param name="pinzhi"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static long GetMaxExpByLv(int pinzhi, int lv)
    {
        ExlRow lvline = null;
        // Below 70 the row for lv + 1 is read, so level 5 returns the value stored on row 6. At 70
        // or above the row for lv itself is read, so no row past it is requested.
        if (lv < 70)
        {
            lvline = ExlDataMgr.CVLevel.GetRowById(lv + 1);
        }
        else
        {
            lvline = ExlDataMgr.CVLevel.GetRowById(lv);
        }
        return GetMaxExpByLv(pinzhi, lvline);
    }
    /// <summary>
    /// 获取改改造型卡等级经验信息
    /// </summary>
    /// <param name="pinzhi"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    public static string GetMaxExpToStringByLv(int pinzhi, int lv)
    {
        ExlRow lvline = null;
        // Uses the same next-row rule as the overload above, but the cut-off is GetMaxCVLevel(),
        // the level on the table's last row, instead of a fixed 70. For example, with a last row
        // of level 80, level 75 reads row 76.
        if (lv < GetMaxCVLevel())
        {
            lvline = ExlDataMgr.CVLevel.GetRowById(lv + 1);
        }
        else
        {
            lvline = ExlDataMgr.CVLevel.GetRowById(lv);
        }
        return GetMaxExpByLv(pinzhi, lvline).ToString();
    }

    public static long GetMaxExpByLv(int pinzhi, ExlRow lvline)
    {
        // A null row, such as an id with no table entry, gives 0 rather than an exception.
        if (lvline == null)
        {
            return 0;
        }
        if (lvline != null)
        {
            if (pinzhi == 2)
            {
                // The cell goes through ToString and long.Parse, so its text must be a whole
                // number within long range or Parse throws.
                return long.Parse(lvline.GetRowField(CV_ReachExp_2).ToString());
            }
            else if (pinzhi == 3)
            {
                return long.Parse(lvline.GetRowField(CV_ReachExp_3).ToString());
            }
            else if (pinzhi == 4)
            {
                return long.Parse(lvline.GetRowField(CV_ReachExp_4).ToString());
            }
            else if (pinzhi == 5)
            {
                return long.Parse(lvline.GetRowField(CV_ReachExp_5).ToString());
            }
            else if (pinzhi == 6)
            {
                return long.Parse(lvline.GetRowField(CV_ReachExp_6).ToString());
            }
        }
        return 0;
    }

    /// <summary>
    /// 获得到指定等级的总经验值
    /// </summary>
    /// <param name="pinzhi"></param>
    /// <param name="currLevel"></param>
    /// <returns></returns>
    public static long GetMaxLevelMaxExp(int pinzhi, int currLevel)
    {
        // Levels below 1 give 0 without touching the table.
        if (currLevel < 1)
        {
            return 0;
        }
        ExlRow line = null;
        long exp = 0;
        int lv = 0;
        // Rows are visited in storage order and filtered by their own CV_lv, so row order does not
        // matter here; null rows are skipped.
        for (int i = 0; i < ExlDataMgr.CVLevel.GetRowCount(); i++)
        {
            line = ExlDataMgr.CVLevel.GetRowByIndex(i);
            if (line == null)
            {
                continue;
            }
            lv = (int)line.GetRowField(CV_lv);
            // Only rows above currLevel count. For currLevel 3 over rows 1 to 5, rows 4 and 5 are
            // summed.
            if (lv < (currLevel + 1))
            {
                continue;
            }
            // A quality outside 2 to 6 matches no branch, so the sum stays 0.
            if (pinzhi == 2)
            {
                exp += long.Parse(line.GetRowField(CV_ReachExp_2).ToString());
            }
            else if (pinzhi == 3)
            {
                exp += long.Parse(line.GetRowField(CV_ReachExp_3).ToString());
            }
            else if (pinzhi == 4)
            {
                exp += long.Parse(line.GetRowField(CV_ReachExp_4).ToString());
            }
            else if (pinzhi == 5)
            {
                exp += long.Parse(line.GetRowField(CV_ReachExp_5).ToString());
            }
            else if (pinzhi == 6)
            {
                exp += long.Parse(line.GetRowField(CV_ReachExp_6).ToString());
            }
        }
        return exp;
    }

    public static long GetUsedExp(int pinzhi, int currLevel)
    {
        // Levels below 1 give 0.
        if (currLevel < 1)
        {
            return 0;
        }

        ExlRow line = null;
        long exp = 0;
        int lv = 0;
        for (int i = 0; i < ExlDataMgr.CVLevel.GetRowCount(); i++)
        {
            line = ExlDataMgr.CVLevel.GetRowByIndex(i);
            if (line == null)
            {
                continue;
            }
            lv = (int)line.GetRowField(CV_lv);
            // The loop stops at the first row above currLevel, so it relies on rows being stored
            // in ascending CV_lv order. For currLevel 2 over rows 1, 2, 3 it sums rows 1 and 2.
            // With that order, GetUsedExp plus GetMaxLevelMaxExp for the same arguments equals the
            // total of the whole column.
            if (lv > currLevel)
            {
                break;
            }
            if (pinzhi == 2)
            {
                exp += long.Parse(line.GetRowField(CV_ReachExp_2).ToString());
            }
            else if (pinzhi == 3)
            {
                exp += long.Parse(line.GetRowField(CV_ReachExp_3).ToString());
            }
            else if (pinzhi == 4)
            {
                exp += long.Parse(line.GetRowField(CV_ReachExp_4).ToString());
            }
            else if (pinzhi == 5)
            {
                exp += long.Parse(line.GetRowField(CV_ReachExp_5).ToString());
            }
            else if (pinzhi == 6)
            {
                exp += long.Parse(line.GetRowField(CV_ReachExp_6).ToString());
            }
        }
        return exp;
    }
    /// <summary>
    /// 获取卡牌的技能点
    /// </summary>
    /// <param name="level"></param>
    /// <param name="Quality"></param>
    /// <returns></returns>
    public static int GetSkillPoint(int level, int Quality)
    {
        // The row is chosen by id equal to level. The (int) cast unboxes the cell, so the cell
        // must hold an int. A missing row or a quality outside 2 to 6 gives 0.
        ExlRow line = ExlDataMgr.CVLevel.GetRowById(level);
        if (line != null)
        {
            switch (Quality)
            {
                case 2:
                    return (int)line.GetRowField(SkillPoint_2);
                case 3:
                    return (int)line.GetRowField(SkillPoint_3);
                case 4:
                    return (int)line.GetRowField(SkillPoint_4);
                case 5:
                    return (int)line.GetRowField(SkillPoint_5);
                case 6:
                    return (int)line.GetRowField(SkillPoint_6);
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取卡牌的战斗力值
    /// </summary>
    /// <param name="level"></param>
    /// <param name="Quality"></param>
    /// <returns></returns>
    public static int GetACPower(int level, int Quality)
    {
        // Uses the same row choice and quality-to-column mapping as GetSkillPoint, reading the
        // Power_n columns instead.
        ExlRow line = ExlDataMgr.CVLevel.GetRowById(level);
        if (line != null)
        {
            switch (Quality)
            {
                case 2:
                    return (int)line.GetRowField(Power_2);
                case 3:
                    return (int)line.GetRowField(Power_3);
                case 4:
                    return (int)line.GetRowField(Power_4);
                case 5:
                    return (int)line.GetRowField(Power_5);
                case 6:
                    return (int)line.GetRowField(Power_6);
            }
        }
        return 0;
    }

    public static int GetMaxCVLevel()
    {
        // Takes the level from the last row by index, so it is the highest level only when the
        // table is ordered by level. A missing row gives 0.
        ExlRow line = GetMaxCVLevelRow();
        if (line == null)
        {
            return 0;
        }
        return int.Parse(line.GetRowField(CV_lv).ToString());
    }
    public static ExlRow GetMaxCVLevelRow()
    {
        return ExlDataMgr.CVLevel.GetRowByIndex(ExlDataMgr.CVLevel.GetRowCount() - 1);
    }
    public static float  GetFirePower(int level)
    {
        // The Fire_Level cell is checked for null before the unboxing cast, so a missing cell or
        // missing level row gives 0. The int result widens to float on return.
        ExlRow line = ExlDataMgr.CVLevel.GetRowById(level);
        if (line == null)
        {
            return 0;
        }
        if (line.GetRowField(Fire_Level) != null)
        {
            return (int)line.GetRowField(Fire_Level);
        }
        return 0;
    }
}
