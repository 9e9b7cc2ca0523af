/// <summary>
/// 通用道具界面的用法
/// </summary>
public enum CommonTableType
{
	COMM_USE_ITEM_QUERY,
}
