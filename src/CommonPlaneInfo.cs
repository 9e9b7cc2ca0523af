/*
 * Shows one plane card with an icon, a name and a star row, and opens the plane detail window when
 * clicked. InitPlane stores the id and icon path that the download callback and OnClick use, so it
 * must run first.
 */
using System;
using net_pb;
using UnityEngine;

public class CommonPlaneInfo : MonoBehaviour
{
	[SerializeField]
	public UITexture PlaneIcon;

	[SerializeField]
	public UILabel PlaneNameLab;

	[SerializeField]
	public UILabel PlaneDesLab;

	private int itemID;

	private string _CurrPlaneIcon = string.Empty;

	public void InitPlane(int planeId)
	{
		this.itemID = planeId;
		this._CurrPlaneIcon = ExlField_Item.GetItemRes(planeId);
		// An icon that is not cached yet is replaced when the download callback reports the same
		// asset name.
		this.PlaneIcon.mainTexture = GameAssetCache.LoadTexture(this._CurrPlaneIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		this.PlaneNameLab.text = ExlField_AirPlane.GetPlaneName(planeId);
		int starCount = ExlField_AirPlane.GetPlaneStartCount(planeId);
		PlaneStarsManager.AddPlanStars(starCount, 28, base.gameObject, new Vector2(0f, -58f), 1f, PlaneStarsManager.AlignType.Center);
	}

	private void DownLoadAssetCallback(string assetName)
	{
		// The case-insensitive match drops downloads for any other asset, such as the icon of a
		// plane shown earlier.
		if (!string.IsNullOrEmpty(assetName) && this._CurrPlaneIcon.ToLower() == assetName.ToLower())
		{
			this.PlaneIcon.mainTexture = GameAssetCache.LoadTexture(this._CurrPlaneIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		}
	}

	private void OnClick()
	{
		ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirInfoUI", 0);
		AirInfoUI airInfoUI = (AirInfoUI)((object)componentBase);
		// The window gets a level-1 item built only from the stored id, with its row looked up in
		// the AirPlane table.
		PBItem airPlanBagInfo = new PBItem();
		PBPlaneInfo pBPlaneInfo = new PBPlaneInfo();
		pBPlaneInfo.level = 1;
		pBPlaneInfo.plane_id = this.itemID;
		airPlanBagInfo.item_id = this.itemID;
		airPlanBagInfo.plane = pBPlaneInfo;
		ExlRow rowById = ExlDataMgr.AirPlane.GetRowById(this.itemID);
		airInfoUI.InitAirInfoState(airPlanBagInfo, rowById, 0, false, false, false);
		airInfoUI.SetInfoShow();
		airInfoUI.setCheckDecBtn(true);
		WorldUIMain.Instance.HideWeakGuide();
	}
}
