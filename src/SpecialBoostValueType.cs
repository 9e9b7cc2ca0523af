/// <summary>
/// How a special boost value reads: a fixed value or a percent.
/// </summary>
public enum SpecialBoostValueType
{
	sbv_fixvalue = 1,
	sbv_percent,
}
