using net_pb;

/// <summary>
/// 联盟充值活动: whether the player's charges count for the alliance (the server confirms the
/// binding asked with C2SBindingAlliance) and the activity state the server last promoted, which
/// is handed on to the open screens through Game.AllianceChargeActivity.
/// </summary>
public class AllianceChargeActivityMgr
{
	public bool IsBindingAlliance;

	public S2CPromotePayAllianceCharge ActivityInfo;

	public void BindingAlliance(S2CBindingAlliance response)
	{
		IsBindingAlliance = true;
	}

	public void AllianceChargeActivity(S2CPromotePayAllianceCharge response)
	{
		ActivityInfo = response;
		Game.AllianceChargeActivity(response);
	}
}
