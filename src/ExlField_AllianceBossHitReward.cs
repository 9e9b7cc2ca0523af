/// <summary>
/// Resolves the AllianceBossHitReward column indices once from ExlDataMgr.AllianceBossHitReward. If
/// that table is null on first use, all of them stay 0.
/// </summary>
public class ExlField_AllianceBossHitReward
{

	public static readonly int BossMonsterID;
	public static readonly int BaseLV;
	public static readonly int Hit_ID_1;
	public static readonly int Hit_NUM_1;
	public static readonly int ProArg1_1;
	public static readonly int ProArg1_2;
	public static readonly int Hit_ID_2;
	public static readonly int Hit_NUM_2;
	public static readonly int ProArg2_1;
	public static readonly int ProArg2_2;
	public static readonly int Hit_ID_3;
	public static readonly int Hit_NUM_3_1;
	public static readonly int Hit_NUM_3_2;
	public static readonly int ProArg3_1;
	public static readonly int ProArg3_2;


	static ExlField_AllianceBossHitReward()
	{
		ExlData data = ExlDataMgr.AllianceBossHitReward;
		if(data != null)
		{
			data.GetFieldByName("BossMonsterID",out BossMonsterID);
			data.GetFieldByName("BaseLV",out BaseLV);
			data.GetFieldByName("Hit_ID_1",out Hit_ID_1);
			data.GetFieldByName("Hit_NUM_1",out Hit_NUM_1);
			data.GetFieldByName("ProArg1_1",out ProArg1_1);
			data.GetFieldByName("ProArg1_2",out ProArg1_2);
			data.GetFieldByName("Hit_ID_2",out Hit_ID_2);
			data.GetFieldByName("Hit_NUM_2",out Hit_NUM_2);
			data.GetFieldByName("ProArg2_1",out ProArg2_1);
			data.GetFieldByName("ProArg2_2",out ProArg2_2);
			// The third hit group differs from the first two. It has two count columns,
			// Hit_NUM_3_1 and Hit_NUM_3_2, where groups 1 and 2 have a single Hit_NUM column.
			data.GetFieldByName("Hit_ID_3",out Hit_ID_3);
			data.GetFieldByName("Hit_NUM_3_1",out Hit_NUM_3_1);
			data.GetFieldByName("Hit_NUM_3_2",out Hit_NUM_3_2);
			data.GetFieldByName("ProArg3_1",out ProArg3_1);
			data.GetFieldByName("ProArg3_2",out ProArg3_2);
		}
	}
}
