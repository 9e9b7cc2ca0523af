/// <summary>
/// Caches column indices for the melee ranking table. These cover the tier, the ranking range,
/// three reward id and count pairs, a medal item, and position and rotation columns for two wing
/// entries. The static constructor resolves them by name once, on first use of the class, and
/// callers pass them to ExlRow.GetRowField. If ExlDataMgr.MeleeRank is null at that time, every
/// index remains 0 and is never refreshed.
/// </summary>
public class ExlField_MeleeRank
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
	public static readonly int MedalItemID = 0;
	public static readonly int Wing_01 = 0;
	public static readonly int PosDeviation_01 = 0;
	public static readonly int LocalRotation_01 = 0;
	public static readonly int Wing_02 = 0;
	public static readonly int PosDeviation_02 = 0;
	public static readonly int LocalRotation_02 = 0;

	static ExlField_MeleeRank()
	{
		ExlData exl = ExlDataMgr.MeleeRank;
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
		exl.GetFieldByName("MedalItemID", out MedalItemID);
		exl.GetFieldByName("Wing_01", out Wing_01);
		exl.GetFieldByName("PosDeviation_01", out PosDeviation_01);
		exl.GetFieldByName("LocalRotation_01", out LocalRotation_01);
		exl.GetFieldByName("Wing_02", out Wing_02);
		exl.GetFieldByName("PosDeviation_02", out PosDeviation_02);
		exl.GetFieldByName("LocalRotation_02", out LocalRotation_02);
	}
}
