/// <summary>
/// 通用道具界面的用法
/// (ItemBox rows: COMM_USE_ITEM_QUERY lists the plane materials AirChipMakeUI lacks)
/// </summary>
public enum CommonTableType
{
	COMM_USE_ITEM_QUERY = 41,
}
