/*
 * Detail popup for the minimap: when enabled, it registers ClickClose with the Android back button
 * and shows the section for the current mode; closing destroys it.
 */
using UnityEngine;
using net_pb;

public class WorldLittleDiTuUIDetail : ComponentBase
{
	public GameObject CommonMapDetail = null;
	public GameObject CrossServerMapDetail = null;

	void OnEnable()
	{
		if (Game.AndroidBackBtnMgr != null)
		{
			Game.AndroidBackBtnMgr.PushUI(this, ClickClose);
		}
		IinitWorldLittleDiTuUIDetail();
	}
	void OnDisable()
	{
		if (Game.AndroidBackBtnMgr != null)
		{
			Game.AndroidBackBtnMgr.PopUI();
		}
	}

	/// <summary>
	/// 关闭本UI
	/// </summary>
	public void ClickClose()
	{
		GameObject.Destroy(this.gameObject);
	}

	void IinitWorldLittleDiTuUIDetail()
	{
		// The common section shows only outside cross-server and league play.
		CommonMapDetail.SetActive(!Game.CrossServerMgr.IsCrossServer && !Game.LeagueMatchMgr.GetJoinState());
		CrossServerMapDetail.SetActive(Game.CrossServerMgr.IsCrossServer);
	}
}
