/// <summary>
/// Item types (Item table's type column) that the sale promotion shows apart.
/// </summary>
public enum GoodsType
{
	GoodsTypeCVCard = 1,
	GoodsTypePlanepaper,
}
