/// <summary>
/// Only caches the column indices of the melee group ranking table, resolving them by name in the
/// static constructor the first time the class is used. Callers read the tier, the ranking range
/// and up to three reward id and count pairs from rows using these indices. With no table loaded,
/// all indices stay 0.
/// </summary>
public class ExlField_MeleeGroupRank
{
	public static readonly int ID = 0;
	public static readonly int Tier = 0;
	public static readonly int RankingRange = 0;
	public static readonly int RewardID_1 = 0;
	public static readonly int RewardNUM_1 = 0;
	public static readonly int RewardID_2 = 0;
	public static readonly int RewardNUM_2 = 0;
	public static readonly int RewardID_3 = 0;
	public static readonly int RewardNUM_3 = 0;

	static ExlField_MeleeGroupRank()
	{
		ExlData exl = ExlDataMgr.MeleeGroupRank;
		if (exl == null) return;
		exl.GetFieldByName("ID", out ID);
		exl.GetFieldByName("Tier", out Tier);
		exl.GetFieldByName("RankingRange", out RankingRange);
		exl.GetFieldByName("RewardID_1", out RewardID_1);
		exl.GetFieldByName("RewardNUM_1", out RewardNUM_1);
		exl.GetFieldByName("RewardID_2", out RewardID_2);
		exl.GetFieldByName("RewardNUM_2", out RewardNUM_2);
		exl.GetFieldByName("RewardID_3", out RewardID_3);
		exl.GetFieldByName("RewardNUM_3", out RewardNUM_3);
	}
}
