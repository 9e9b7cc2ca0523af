/// <summary>
/// 王国行军的状态
/// </summary>
public enum KingdomMarchState
{
	MarchStateUnloaded,
}
