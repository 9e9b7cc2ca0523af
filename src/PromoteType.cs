/// <summary>
/// Activity type of a pay activity panel (same numbers as PromotePayEnum).
/// </summary>
public enum PromoteType
{
	DailyRecharge = 1,
	TotalCost = 2,
	GIFT = 9,
}
