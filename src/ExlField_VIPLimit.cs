/// <summary>
/// VIP privileges per VIP level (the first column). The columns are laid out so that a VIPEnum
/// value is the position of its column: NeedPt is column 1, FreeTime column 2 ...
/// </summary>
public class ExlField_VIPLimit
{
	public static readonly int VIP;
	public static readonly int NeedPt;
	public static readonly int FreeTime;
	public static readonly int DailyQuestNum;
	public static readonly int AllianceQuestNum;
	public static readonly int VIPQuestNum;
	public static readonly int DailyQuestNoTime;
	public static readonly int AllianceQuestNoTime;
	public static readonly int DiscountPumpingTimes;
	public static readonly int IncreaseNumber;
	public static readonly int Text_1;
	public static readonly int Text_2;
	public static readonly int Text_3;
	public static readonly int Text_4;
	public const int BoostCount = 24;
	public static readonly int[] BoostID = new int[BoostCount];
	public static readonly int[] NUM = new int[BoostCount];

	static ExlField_VIPLimit()
	{
		ExlData data = ExlDataMgr.VIPLimit;
		if (data != null)
		{
			data.GetFieldByName("VIP", out VIP);
			data.GetFieldByName("NeedPt", out NeedPt);
			data.GetFieldByName("FreeTime", out FreeTime);
			data.GetFieldByName("DailyQuestNum", out DailyQuestNum);
			data.GetFieldByName("AllianceQuestNum", out AllianceQuestNum);
			data.GetFieldByName("VIPQuestNum", out VIPQuestNum);
			data.GetFieldByName("DailyQuestNoTime", out DailyQuestNoTime);
			data.GetFieldByName("AllianceQuestNoTime", out AllianceQuestNoTime);
			data.GetFieldByName("DiscountPumpingTimes", out DiscountPumpingTimes);
			data.GetFieldByName("IncreaseNumber", out IncreaseNumber);
			data.GetFieldByName("Text_1", out Text_1);
			data.GetFieldByName("Text_2", out Text_2);
			data.GetFieldByName("Text_3", out Text_3);
			data.GetFieldByName("Text_4", out Text_4);
			for (int i = 0; i < BoostCount; i++)
			{
				data.GetFieldByName("BoostID_" + (i + 1), out BoostID[i]);
				data.GetFieldByName("NUM_" + (i + 1), out NUM[i]);
			}
		}
	}

	/// <summary>
	/// The privilege value of that kind at the VIP level; 0 when the level has no row.
	/// </summary>
	public static int GetVIPLimit(int vipLevel, VIPEnum type)
	{
		ExlRow row = ExlDataMgr.VIPLimit.GetRowById(vipLevel);
		return row != null ? (int)row.GetRowField((int)type) : 0;
	}

	/// <summary>
	/// The IncreaseNumber of the VIP level, or -1 when the level has no row.
	/// </summary>
	public static int GetIncreaseNumberByLV(int vipLevel)
	{
		ExlRow row = ExlDataMgr.VIPLimit.GetRowById(vipLevel);
		return row != null ? (int)row.GetRowField(IncreaseNumber) : -1;
	}
}
