/*
 * Resolves the QuarryUP column indexes once, before first use, and looks up the HourlyIncome cell
 * of a row by ID.
 */
using UnityEngine;

public class ExlField_QuarryUP
{
	public static readonly int ID;
	public static readonly int HourlyIncome;
	public static readonly int StoneCapacity;
	public static readonly int Extra;

	static ExlField_QuarryUP ()
	{
		ExlData tableData = ExlDataMgr.QuarryUP;
		if(tableData!=null)
		{
//设置每一列对应的变量
			tableData.GetFieldByName ("ID", out ID);
			tableData.GetFieldByName ("HourlyIncome", out HourlyIncome);
			// StoneCapacity reads the column named Capacity.
			tableData.GetFieldByName ("Capacity", out StoneCapacity);
			tableData.GetFieldByName ("Extra", out Extra);
		}	
	}

	/// <summary>
	/// Gets the stone hourly income.获取id对应的开采产量
	/// </summary>
	/// <returns>The stone hourly income.</returns>
	/// <param name="id">Identifier.</param>
	public static int GetStoneHourlyIncome(int id)
	{
		ExlRow row = ExlDataMgr.QuarryUP.GetRowById(id);
		if(row!=null)
		{
			// Casts the HourlyIncome cell directly to int; the 0 below means the ID has no row.
			return (int)row.GetRowField(HourlyIncome);
		}
		return 0;
	}
}
