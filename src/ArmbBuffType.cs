/// <summary>
/// 航母加成（CVData表的加成id）
/// </summary>
public enum ArmbBuffType
{
	commanderLimit,
	troopCapacityScale,
}
