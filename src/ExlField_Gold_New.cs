/// <summary>
/// Holds fixed column positions 0 to 5 for ID, Order, ContentId, Price, Probability and PriceType,
/// assigned directly rather than looked up by name, so they are correct only while the table keeps
/// that column order.
/// </summary>
public class ExlField_Gold_New
{
	public static readonly int ID;

	public static readonly int Order;

	public static readonly int ContentId;

	public static readonly int Price;

	public static readonly int Probability;

	public static readonly int PriceType;

	static ExlField_Gold_New()
	{
		ExlField_Gold_New.ID = 0;
		ExlField_Gold_New.Order = 1;
		ExlField_Gold_New.ContentId = 2;
		ExlField_Gold_New.Price = 3;
		ExlField_Gold_New.Probability = 4;
		ExlField_Gold_New.PriceType = 5;
	}
}
