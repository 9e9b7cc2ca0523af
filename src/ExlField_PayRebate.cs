using UnityEngine;

/// <summary>
/// Column indexes for the PayRebate table. The static constructor sits before the field
/// declarations, which is fine because static constructors run after field initializers.
/// </summary>
public class ExlField_PayRebate
{
	static ExlField_PayRebate ()
	{
		ExlData data = ExlDataMgr.PayRebate;
		if (null != data) {
			data.GetFieldByName ("ID", out ID);
			data.GetFieldByName ("RebateID", out RebateID);
			data.GetFieldByName ("PayGroup", out PayGroup);
			data.GetFieldByName ("Bouns", out Bouns);
			data.GetFieldByName ("Bouns_limit", out Bouns_limit);
			data.GetFieldByName ("Hot", out Hot);
			data.GetFieldByName ("Res", out Res);
		}
	}

	/// <summary>
	/// ID
	/// </summary>
	public static readonly int ID;
	/// <summary>
	/// 返利ID
	/// </summary>
	public static readonly int RebateID;
	/// <summary>
	/// 位置
	/// </summary>
	public static readonly int PayGroup;
	/// <summary>
	/// 爆击概率
	/// </summary>
	public static readonly int Bouns;
	/// <summary>
	/// 爆击奖励
	/// </summary>
	public static readonly int Bouns_limit;
	/// <summary>
	/// 是否推荐
	/// </summary>
	public static readonly int Hot;
	/// <summary>
	/// 界面资源
	/// </summary>
	public static readonly int Res;
}
