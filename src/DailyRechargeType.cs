/// <summary>
/// Kinds of daily recharge row.
/// </summary>
public enum DailyRechargeType
{
	ONE = 1,
	TWO,
}
