/// <summary>
/// Resolves the BossRank table's column positions by name into static indices for reading ranking
/// rows, each holding up to three paired reward id and count columns. A null table leaves every
/// index at 0.
/// </summary>
public class ExlField_BossRank
{

	public static readonly int ID;

	public static readonly int BossID;

	public static readonly int RankingRange;

	public static readonly int RewardID_1;

	public static readonly int RewardNUM_1;

	public static readonly int RewardID_2;

	public static readonly int RewardNUM_2;

	public static readonly int RewardID_3;

	public static readonly int RewardNUM_3;

    /// <summary>
    /// Binding is by header string, so renaming a column in the table means changing the matching
    /// string here.
    /// </summary>
    static ExlField_BossRank()
    {
        ExlData ex = ExlDataMgr.BossRank;

        if (ex != null)
        {
            ex.GetFieldByName("ID", out ID);
            ex.GetFieldByName("BossID", out BossID);
            ex.GetFieldByName("RankingRange", out RankingRange);
            ex.GetFieldByName("RewardID_1", out RewardID_1);
            ex.GetFieldByName("RewardNUM_1", out RewardNUM_1);
            ex.GetFieldByName("RewardID_2", out RewardID_2);
            ex.GetFieldByName("RewardNUM_2", out RewardNUM_2);
            ex.GetFieldByName("RewardID_3", out RewardID_3);
            ex.GetFieldByName("RewardNUM_3", out RewardNUM_3);
        }
    }
}
