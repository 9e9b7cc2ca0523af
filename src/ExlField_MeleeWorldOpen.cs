/// <summary>
/// Caches the column indices of the melee world opening schedule and returns whole rows, so callers
/// read Show, Start, End and EndShow themselves.
/// </summary>
public class ExlField_MeleeWorldOpen
{
    public static readonly int ID = 0;
    public static readonly int WeekNum = 0;
    public static readonly int Show = 0;
    public static readonly int Start = 0;
    public static readonly int End = 0;
    public static readonly int EndShow = 0;

    static ExlField_MeleeWorldOpen()
    {
        ExlData exl = ExlDataMgr.MeleeWorldOpen;
        if (exl == null) return;
        exl.GetFieldByName("ID", out ID);
        exl.GetFieldByName("WeekNum", out WeekNum);
        exl.GetFieldByName("Show", out Show);
        exl.GetFieldByName("Start", out Start);
        exl.GetFieldByName("End", out End);
        exl.GetFieldByName("EndShow", out EndShow);
    }
    /// <summary>
    /// Returns the first row, in index order, whose WeekNum equals weekIndex, or null when no row
    /// matches.
    /// </summary>
    public static ExlRow GetMeleeActivityLine(int weekIndex)
    {
        for (int i = 0; i <= ExlDataMgr.MeleeWorldOpen.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.MeleeWorldOpen.GetRowByIndex(i);
            if (row != null)
            {
                int weekNum = (int)row.GetRowField(WeekNum);
                if (weekNum == weekIndex)
                {
                    return row;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The argument goes to GetRowByIndex, so it selects a row by its position in the table, not
    /// through GetRowById.
    /// </summary>
    public static ExlRow GetLineById(int id)
    {
        ExlRow row = ExlDataMgr.MeleeWorldOpen.GetRowByIndex(id);
        return row;
    }
}
