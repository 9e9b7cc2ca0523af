/// <summary>
/// Kinds of special boost of a holiday promotion.
/// </summary>
public enum SpecialBoostType
{
	spb_special_normal = 1,
	spb_gather_and_exploration,
}
