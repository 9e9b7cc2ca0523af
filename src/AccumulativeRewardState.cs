/// <summary>
/// 累计登录奖励状态: nothing to take yet, can be taken, taken.
/// </summary>
public enum AccumulativeRewardState
{
	None,
	CanGet,
	Get,
}
