/// <summary>
/// 解锁: what each ship or weapon unlock needs (up to three buildings or unlocks with levels,
/// resources and time) and what it shows.
/// </summary>
public class ExlField_Unlock
{
	public static readonly int UnlockID;
	public static readonly int UnlockName;
	public static readonly int UnlockType;
	public static readonly int UnlockGroup;
	public static readonly int UnlockTip;
	public static readonly int SorWID;
	public static readonly int Res;
	public static readonly int Necessary1ID;
	public static readonly int Necessary1_Lv;
	public static readonly int Necessary2ID;
	public static readonly int Necessary2_Lv;
	/// <summary>
	/// Only the third requirement has its own type column; the first two have only an id and a
	/// level.
	/// </summary>
	public static readonly int Necessary3Type;
	public static readonly int Necessary3ID;
	public static readonly int Necessary3_Lv;
	/// <summary>
	/// These fields hold column indexes, not amounts. Read a row's cell with them to get the actual
	/// oil, energy or uranium cost.
	/// </summary>
	public static readonly int NeedOil;
	public static readonly int NeedEnergy;
	public static readonly int NeedUranium;
	public static readonly int OriginalTime;

	/// <summary>
	/// This class has no lookup methods; other code reads Unlock rows with these indexes. If the
	/// Unlock table is not loaded when this runs, all eighteen indexes stay 0.
	/// </summary>
	static ExlField_Unlock()
	{
		ExlData data = ExlDataMgr.Unlock;
		if (data != null)
		{
			data.GetFieldByName("UnlockID", out UnlockID);
			data.GetFieldByName("UnlockName", out UnlockName);
			data.GetFieldByName("UnlockType", out UnlockType);
			data.GetFieldByName("UnlockGroup", out UnlockGroup);
			data.GetFieldByName("UnlockTip", out UnlockTip);
			data.GetFieldByName("SorWID", out SorWID);
			data.GetFieldByName("Res", out Res);
			data.GetFieldByName("Necessary1ID", out Necessary1ID);
			data.GetFieldByName("Necessary1_Lv", out Necessary1_Lv);
			data.GetFieldByName("Necessary2ID", out Necessary2ID);
			data.GetFieldByName("Necessary2_Lv", out Necessary2_Lv);
			data.GetFieldByName("Necessary3Type", out Necessary3Type);
			data.GetFieldByName("Necessary3ID", out Necessary3ID);
			data.GetFieldByName("Necessary3_Lv", out Necessary3_Lv);
			data.GetFieldByName("NeedOil", out NeedOil);
			data.GetFieldByName("NeedEnergy", out NeedEnergy);
			data.GetFieldByName("NeedUranium", out NeedUranium);
			data.GetFieldByName("OriginalTime", out OriginalTime);
		}
	}
}
