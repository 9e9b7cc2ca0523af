/// <summary>
/// Holds column positions in ExlDataMgr.Gold for Order and ten numbered price columns, Price_1 to
/// Price_10, resolved once by name in the static constructor; if the table is null then, every
/// position stays 0.
/// </summary>
public class ExlField_Gold
{
	public static readonly int Order;

	public static readonly int Price_1;

	public static readonly int Price_2;

	public static readonly int Price_3;

	public static readonly int Price_4;

	public static readonly int Price_5;

	public static readonly int Price_6;

	public static readonly int Price_7;

	public static readonly int Price_8;

	public static readonly int Price_9;

	public static readonly int Price_10;

	static ExlField_Gold()
	{
		// The table is read once here, and because the fields are readonly the positions are not
		// refreshed if ExlDataMgr.Gold changes later.
		ExlData gold = ExlDataMgr.Gold;
		if (gold != null)
		{
			gold.GetFieldByName("Order", out ExlField_Gold.Order);
			gold.GetFieldByName("Price_1", out ExlField_Gold.Price_1);
			gold.GetFieldByName("Price_2", out ExlField_Gold.Price_2);
			gold.GetFieldByName("Price_3", out ExlField_Gold.Price_3);
			gold.GetFieldByName("Price_4", out ExlField_Gold.Price_4);
			gold.GetFieldByName("Price_5", out ExlField_Gold.Price_5);
			gold.GetFieldByName("Price_6", out ExlField_Gold.Price_6);
			gold.GetFieldByName("Price_7", out ExlField_Gold.Price_7);
			gold.GetFieldByName("Price_8", out ExlField_Gold.Price_8);
			gold.GetFieldByName("Price_9", out ExlField_Gold.Price_9);
			gold.GetFieldByName("Price_10", out ExlField_Gold.Price_10);
		}
	}
}
