/// <summary>
/// Looks up the column of each named field in the AllianceRecharge table once, when the type is
/// first used, and stores the results as static indexes for GetRowField; if
/// ExlDataMgr.AllianceRecharge is null then, all seven indexes stay 0.
/// </summary>
public class ExlField_AllianceRecharge
{
	public static readonly int ID;
	public static readonly int ActivityID;
	public static readonly int RewardType;
	public static readonly int TargetValue;
	public static readonly int StageReward;
	public static readonly int RewardID;
	public static readonly int RewardNumber;

	static ExlField_AllianceRecharge()
	{
		ExlData Data = ExlDataMgr.AllianceRecharge; if (Data == null) return;
		Data.GetFieldByName("ID", out ID);
		Data.GetFieldByName("ActivityID", out ActivityID);
		Data.GetFieldByName("RewardType", out RewardType);
		Data.GetFieldByName("TargetValue", out TargetValue);
		Data.GetFieldByName("StageReward", out StageReward);
		Data.GetFieldByName("RewardID", out RewardID);
		Data.GetFieldByName("RewardNumber", out RewardNumber);
	}
}
