
/// <summary>
/// Holds column indexes for the FarmUP table, with FoodCapacity reading the "Capacity" column.
/// GetFoodHourlyIncome returns the HourlyIncome cell of the row with the given id unboxed as int,
/// or 0 when no such row exists.
/// </summary>
public class ExlField_FarmUP
{
    public static readonly int ID;
	public static readonly int HourlyIncome;
	public static readonly int HourlyIncomeText;
	public static readonly int FoodCapacity;
	public static readonly int Extra;
	
    static ExlField_FarmUP()
    {
        ExlData exlData = ExlDataMgr.FarmUP;
        if(exlData != null)
        {
            exlData.GetFieldByName("ID", out ID) ;
			exlData.GetFieldByName("HourlyIncome", out HourlyIncome) ;
			exlData.GetFieldByName("HourlyIncomeText", out HourlyIncomeText) ;
			exlData.GetFieldByName("Capacity", out FoodCapacity) ;
			exlData.GetFieldByName("Extra", out Extra) ;
        }
    }

	public static int GetFoodHourlyIncome(int id)
	{
		ExlRow dr = ExlDataMgr.FarmUP.GetRowById(id);
		if (dr != null)
		{
			return (int)dr.GetRowField(HourlyIncome);
		}
		return 0;
	}
}
