/// <summary>
/// Caches column indices for the melee world unlock table and derives one value from a row: the
/// width of its X range.
/// </summary>
public class ExlField_MeleeWorldUnlock
{
    public static readonly int ID = 0;
    public static readonly int MaxNum = 0;
    public static readonly int Xmin = 0;
    public static readonly int Xmax = 0;
    public static readonly int Ymin = 0;
    public static readonly int Ymax = 0;

    static ExlField_MeleeWorldUnlock()
    {
        ExlData exl = ExlDataMgr.MeleeWorldUnlock;
        if (exl == null) return;
        exl.GetFieldByName("ID", out ID);
        exl.GetFieldByName("MaxNum", out MaxNum);
        exl.GetFieldByName("Xmin", out Xmin);
        exl.GetFieldByName("Xmax", out Xmax);
        exl.GetFieldByName("Ymin", out Ymin);
        exl.GetFieldByName("Ymax", out Ymax);
	}

    /// <summary>
    /// Returns Xmax minus Xmin of the row with this id, or 0 for an unknown id; for example, Xmin
    /// 100 and Xmax 300 give 200. The Y columns are not used here.
    /// </summary>
    public static int GetRange(int id)
    {
        ExlRow row = ExlDataMgr.MeleeWorldUnlock.GetRowById(id);
        if(row!=null)
        {
            return (int)row.GetRowField(Xmax) - (int)row.GetRowField(Xmin);
        }
        return 0;
    }
}
