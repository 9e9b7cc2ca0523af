/// <summary>
/// 潜艇: icon, star and the '|'-separated buff ids with their prices.
/// </summary>
public class ExlField_Sub
{
    public static readonly int ID;
    public static readonly int Res;
    public static readonly int Star;
    public static readonly int BuffGroup;
    public static readonly int Buff_price;

    /// <summary>
    /// Runs once, on the first use of any member, and turns column names into indexes; if the Sub
    /// table is not loaded, every index stays 0.
    /// </summary>
    static ExlField_Sub()
    {
        ExlData data = ExlDataMgr.Sub;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Res", out Res);
            data.GetFieldByName("Star", out Star);
            data.GetFieldByName("BuffGroup", out BuffGroup);
            data.GetFieldByName("Buff_price", out Buff_price);
        }
    }

    /// <summary>
    /// Res comes back as the cell's raw text with no translation; an id with no row gives an empty
    /// string.
    /// </summary>
    public static string GetResBySubID(int id)
    {
        ExlRow row = ExlDataMgr.Sub.GetRowById(id);
        return row != null ? row.GetRowField(Res).ToString() : string.Empty;
    }

    /// <summary>
    /// An id with no row gives star 0.
    /// </summary>
    public static int GetStarBySubID(int id)
    {
        ExlRow row = ExlDataMgr.Sub.GetRowById(id);
        return row != null ? (int)row.GetRowField(Star) : 0;
    }
}
