using UnityEngine;
using net_pb;

/// <summary>
/// The alliance charge activity panel of PayActivityPanel: the PromotePay id it shows, with the
/// activity state and alliance binding that AllianceChargeActivityMgr keeps from the server.
/// </summary>
public class PayActivityAllianceChargeDetail : MonoBehaviour
{
	public GameObject BindBtn;

	public int PromotePayId;
	public S2CPromotePayAllianceCharge Info;

	public void InitAllianceChargeDetail(int id)
	{
		PromotePayId = id;
		Info = Game.AllianceChargeActivityMgr.ActivityInfo;
		if (BindBtn != null)
		{
			BindBtn.SetActive(!Game.AllianceChargeActivityMgr.IsBindingAlliance);
		}
	}

	public void resetPanel()
	{
		gameObject.SetActive(false);
	}
}
