/// <summary>
/// Caches column indices of the mine upgrade table, mapping OreCapacity to the column named
/// Capacity. It returns a level's HourlyIncome by row id, with 0 for an unknown id, and resolves
/// the indices once on first use of the class.
/// </summary>
public class ExlField_MineUP
{
    public static readonly int ID = 0;
    public static readonly int HourlyIncome;
    public static readonly int OreCapacity;
    public static readonly int Extra;


    static ExlField_MineUP()
    {
        ExlData exl = ExlDataMgr.MineUP;
        if (exl == null) return;
        exl.GetFieldByName("ID", out ID);
        exl.GetFieldByName("HourlyIncome", out HourlyIncome);
        exl.GetFieldByName("Capacity", out OreCapacity);
        exl.GetFieldByName("Extra", out Extra);
    }

    public static int GetOreHourlyIncome(int id)
    {
        ExlRow row = ExlDataMgr.MineUP.GetRowById(id);
        if (row!=null)
        {
            return (int)row.GetRowField(HourlyIncome);
        }
        return 0;
    }
}
