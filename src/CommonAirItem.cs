/*
 * Fills a reward entry for one plane with its name, a rank and lowest-count line, its icon and a
 * star row, and opens a detail window for it when clicked. InitCommonAirItem stores the plane id
 * and icon path that DownLoadAssetCallback and OnClick read later, so it must run before either of
 * them.
 */
using System;
using net_pb;
using UnityEngine;

public class CommonAirItem : MonoBehaviour
{
	[SerializeField]
	public UITexture PlaneIcon;

	[SerializeField]
	public UILabel PlaneNameLab;

	[SerializeField]
	public UILabel Title;

	private int itemID;

	private string _CurrPlaneIcon = string.Empty;

	public void InitCommonAirItem(int planeId, int RewardRank, int LowestCount)
	{
		this.Title.text = ExlField_AirPlane.GetPlaneName(planeId);
		this.PlaneNameLab.text = string.Format(ExlDataMgr.GetText(2000842, null), RewardRank, LowestCount);
		this.itemID = planeId;
		this._CurrPlaneIcon = ExlField_Item.GetItemRes(planeId);
		// If the texture is not cached yet, DownLoadAssetCallback reloads it once the asset named
		// by _CurrPlaneIcon arrives.
		this.PlaneIcon.mainTexture = GameAssetCache.LoadTexture(this._CurrPlaneIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		int starCount = ExlField_AirPlane.GetPlaneStartCount(planeId);
		PlaneStarsManager.AddPlanStars(starCount, 28, base.gameObject, new Vector2(0f, -58f), 1f, PlaneStarsManager.AlignType.Center);
	}

	private void DownLoadAssetCallback(string assetName)
	{
		// The match ignores case. A finished download for any other asset, such as the icon of a
		// plane shown earlier, is ignored.
		if (!string.IsNullOrEmpty(assetName) && this._CurrPlaneIcon.ToLower() == assetName.ToLower())
		{
			this.PlaneIcon.mainTexture = GameAssetCache.LoadTexture(this._CurrPlaneIcon, true, true, true, true, true, null, new DownLoadEndCallback(this.DownLoadAssetCallback));
		}
	}

	private void OnClick()
	{
		ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirInfoUI", 0);
		AirInfoUI airInfoUI = (AirInfoUI)((object)componentBase);
		// The window gets a minimal level-1 item built from the stored id, not owned inventory
		// data.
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

	public CommonAirItem()
	{
	}
}
