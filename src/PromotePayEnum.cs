/// <summary>
/// PromoteId of a PromotePayNew row: the kind of pay activity (comments in PayMgr: daily recharge 1, permanent card 4; the invest plan panel checks growth fund as 3).
/// </summary>
public enum PromotePayEnum
{
	DailyRecharge = 1,
	TotalCost,
	GrowthFund,
	PermanentCard,
	TotalRecharge,
	CostRank,
	DailyCommonRecharge,
	BranchRanking,
}
