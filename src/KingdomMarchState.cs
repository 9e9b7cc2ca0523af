/// <summary>
/// 王国行军的状态
/// MarchStateUnloaded is the returning state 6 (WorldMarchStateEnum.Returning): a garrison at the role's city
/// that leaves, as EmbassyUI reads 6 (and 8 for one that arrives) on the same march change.
/// </summary>
public enum KingdomMarchState
{
	MarchStateUnloaded = 6,
}
