/// <summary>
/// Resolves the AllianceBossRank column indices once from ExlDataMgr.AllianceBossRank. It leaves
/// every index at 0 if the table is null on first use.
/// </summary>
public class ExlField_AllianceBossRank
{

	public static readonly int ID;
	public static readonly int BossPartID;
	public static readonly int RankingRange;
	public static readonly int RewardID_1;
	public static readonly int RewardNUM_1;
	public static readonly int RewardID_2;
	public static readonly int RewardNUM_2;
	public static readonly int RewardID_3;
	public static readonly int RewardNUM_3;
	public static readonly int RewardID_4;
	public static readonly int RewardNUM_4;


	static ExlField_AllianceBossRank()
	{
		ExlData data = ExlDataMgr.AllianceBossRank;
		if(data != null)
		{
			data.GetFieldByName("ID",out ID);
			data.GetFieldByName("BossPartID",out BossPartID);
			data.GetFieldByName("RankingRange",out RankingRange);
			// There are four reward slots, each a RewardID and RewardNUM pair. Every name is
			// looked up separately, so slot N always pairs RewardID_N with RewardNUM_N.
			data.GetFieldByName("RewardID_1",out RewardID_1);
			data.GetFieldByName("RewardNUM_1",out RewardNUM_1);
			data.GetFieldByName("RewardID_2",out RewardID_2);
			data.GetFieldByName("RewardNUM_2",out RewardNUM_2);
			data.GetFieldByName("RewardID_3",out RewardID_3);
			data.GetFieldByName("RewardNUM_3",out RewardNUM_3);
			data.GetFieldByName("RewardID_4",out RewardID_4);
			data.GetFieldByName("RewardNUM_4",out RewardNUM_4);
		}
	}
}
